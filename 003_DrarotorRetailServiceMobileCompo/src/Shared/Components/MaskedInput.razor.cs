/*
 * Formats typed text against a mask in which 'X' marks a free slot and any other character is a
 * literal inserted at its index. The Mask setter precomputes those literal positions, and each
 * change event reformats the text, notifying the parent only when the result differs from the
 * stored text.
 */
using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public partial class MaskedInput : ComponentBase
{
    [Parameter]
    public string Type { get; set; }

    [Parameter]
    public string Placeholder { get; set; }

    [Parameter]
    public string Mask
    {
        get { return _mask; }
        set
        {
            _mask = value;
            _setPositions();
        }
    }

    [Parameter]
    public EventCallback<ChangeEventArgs> OnChanged { get; set; }
    public string EntryText { get; set; }

    private string _mask = "";

    private IDictionary<int, char> _positions;

    private void _setPositions()
    {
        if (string.IsNullOrEmpty(Mask))
        {
            // A null map tells the change handler to store text unformatted.
            _positions = null;
            return;
        }

        var positions = new Dictionary<int, char>();
        for (var i = 0; i < Mask.Length; i++)
        {
            if (Mask[i] != 'X')
            {
                positions.Add(i, Mask[i]);
            }
        }

        _positions = positions;
    }

    private void _onEntryTextChanged(ChangeEventArgs args)
    {
        var entryText = args.Value.ToString();

        if (string.IsNullOrWhiteSpace(entryText) || _positions == null)
        {
            // Nothing to format; the text is stored as entered.
        }
        else if (entryText.Length > Mask.Length)
        {
            // Over-long input is cut to the mask length, without inserting literals in the same
            // pass.
            entryText = entryText.Remove(Mask.Length);
        }
        else
        {
            // E.g. mask "XXX-XX" with input "12345": index 3 holds '4' rather than '-', so the
            // text becomes "123-45"; a literal the user already typed is left alone.
            foreach (var position in _positions)
            {
                if (entryText.Length >= position.Key + 1)
                {
                    string valueToInsert = position.Value.ToString();
                    if (entryText.Substring(position.Key, 1) != valueToInsert)
                    {
                        entryText = entryText.Insert(position.Key, valueToInsert);
                    }
                }
            }
        }

        if (EntryText != entryText)
        {
            EntryText = entryText;
            OnChanged.InvokeAsync(new ChangeEventArgs { Value = EntryText });
        }
    }
}

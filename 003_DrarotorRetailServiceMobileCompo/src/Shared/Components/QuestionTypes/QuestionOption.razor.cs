/*
 * Edits the answer to a choice question. OnParametersSet splits the saved answer into ticked
 * option values and one free-text own answer, and the change handlers edit those two. After each
 * change, _saveAnswer writes both back into Item.AnswerJsonContent. For a single-choice question,
 * a new pick or a non-blank own answer clears the ticked values.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums;
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.QuestionTypes;

/// <summary>
/// Вопрос с выбором вариантов из Item.JsonContent (QuestionOptionItem): один или несколько, и свой
/// вариант, если он разрешён. Выбор пишется в Item.AnswerJsonContent как QuestionOptionSelectedItems.
/// </summary>
public partial class QuestionOption : ComponentBase
{
    private QuestionOptionItem _options;
    private List<string> _selected = new();
    private string _ownAnswer;
    /// <summary>
    /// The Item last loaded; the saved answer is read again only when a different object is passed.
    /// </summary>
    private Question _loadedItem;

    [Parameter]
    public Question Item { get; set; }

    [Parameter]
    public QuestionnaireStatus Status { get; set; }

    [Parameter]
    public Dictionary<string, List<string>> Errors { get; set; }

    protected override void OnParametersSet()
    {
        // The saved answer is read once per question; later renders keep the user's choice.
        if (_loadedItem == Item)
        {
            return;
        }

        _loadedItem = Item;
        _options = string.IsNullOrEmpty(Item.JsonContent)
            ? null
            : JsonSerializer.Deserialize<QuestionOptionItem>(Item.JsonContent);
        var answers = string.IsNullOrEmpty(Item.AnswerJsonContent)
            ? new List<QuestionAnswer>()
            : JsonSerializer.Deserialize<QuestionOptionSelectedItems>(Item.AnswerJsonContent)?.Answers ?? new List<QuestionAnswer>();
        var optionValues = _options?.Answers.Select(a => a.Value).ToList() ?? new List<string>();
        // Saved values that match an option are ticked, in saved order. The first value that
        // matches none becomes the own answer. For example, options A, B, C with saved [B, X, Y]
        // give ticked [B] and own answer X, and Y is gone after the next save.
        _selected = answers.Where(a => optionValues.Contains(a.Value)).Select(a => a.Value).ToList();
        _ownAnswer = answers.FirstOrDefault(a => !optionValues.Contains(a.Value))?.Value;
    }

    private void _onSelect(string value, ChangeEventArgs args)
    {
        // Any value that is not a bool counts as checked.
        var isChecked = args.Value is bool b ? b : true;

        if (!_options.MultipleAnswers)
        {
            // A single choice replaces the previous one and the own answer.
            _selected.Clear();
            _ownAnswer = null;
        }

        // Removing first keeps each value once and moves a re-ticked value to the end.
        _selected.Remove(value);
        if (isChecked)
        {
            _selected.Add(value);
        }

        _saveAnswer();
    }

    private void _onOwnAnswer(ChangeEventArgs args)
    {
        _ownAnswer = args.Value?.ToString();

        // A blank own answer leaves the ticked option in place.
        if (!_options.MultipleAnswers && !string.IsNullOrWhiteSpace(_ownAnswer))
        {
            _selected.Clear();
        }

        _saveAnswer();
    }

    private void _saveAnswer()
    {
        var selectedItems = new QuestionOptionSelectedItems
        {
            Answers = _selected.Select(v => new QuestionAnswer { Value = v }).ToList()
        };

        // The own answer goes last and is saved only when it is not blank.
        if (!string.IsNullOrWhiteSpace(_ownAnswer))
        {
            selectedItems.Answers.Add(new QuestionAnswer { Value = _ownAnswer });
        }

        Item.AnswerJsonContent = JsonSerializer.Serialize(selectedItems);
    }
}

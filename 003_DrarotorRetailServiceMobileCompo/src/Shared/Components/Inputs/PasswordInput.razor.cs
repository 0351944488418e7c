using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.Inputs;

/// <summary>
/// Поле ввода пароля с кнопкой показа пароля
/// </summary>
public partial class PasswordInput : ComponentBase
{
    private string _value;
    private bool _isShown;

    /// <summary>
    /// Нажат Enter
    /// </summary>
    [Parameter]
    public EventCallback<KeyboardEventArgs> OnEnterPressed { get; set; }

    /// <summary>
    /// Текст изменён
    /// </summary>
    [Parameter]
    public EventCallback<string> OnChanged { get; set; }

    /// <summary>
    /// Кнопка показа пароля недоступна
    /// </summary>
    [Parameter]
    public bool IsEyeButtonDisabled { get; set; }

    private async Task _onInput(ChangeEventArgs args)
    {
        _value = args.Value?.ToString();
        await OnChanged.InvokeAsync(_value);
    }

    private async Task _onKeyUp(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            await OnEnterPressed.InvokeAsync(args);
        }
    }

    private void _toggle()
    {
        _isShown = !_isShown;
    }
}

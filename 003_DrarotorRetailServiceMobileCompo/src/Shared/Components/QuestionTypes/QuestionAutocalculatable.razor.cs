using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.JsonData;
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.QuestionTypes;

/// <summary>
/// Вопрос "Автоматически рассчитывается": вводится количество товара, сумма считается по цене за
/// единицу. Количество пишется в Item.AnswerJsonContent как QuestionAnswer (число с точкой).
/// </summary>
public partial class QuestionAutocalculatable : ComponentBase
{
    private string _value;
    private QuestionAutocalculatableJsonContent _content;

    [Parameter]
    public Question Item { get; set; }

    [Parameter]
    public QuestionnaireStatus Status { get; set; }

    [Parameter]
    public Dictionary<string, List<string>> Errors { get; set; }

    /// <summary>
    /// Количество изменено
    /// </summary>
    [Parameter]
    public EventCallback ValueChanged { get; set; }

    protected override void OnParametersSet()
    {
        _content = string.IsNullOrEmpty(Item.JsonContent)
            ? null
            : JsonSerializer.Deserialize<QuestionAutocalculatableJsonContent>(Item.JsonContent);
        _value = string.IsNullOrEmpty(Item.AnswerJsonContent)
            ? null
            : JsonSerializer.Deserialize<QuestionAnswer>(Item.AnswerJsonContent)?.Value;
    }

    private async Task _onInput(ChangeEventArgs args)
    {
        // A number input reports its value with a dot whatever the culture.
        _value = args.Value?.ToString();
        Item.AnswerJsonContent = JsonSerializer.Serialize(new QuestionAnswer { Value = _value });
        await ValueChanged.InvokeAsync();
    }
}

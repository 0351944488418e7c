using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums;
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components.QuestionTypes;

/// <summary>
/// Вопрос с ответом одним значением (текст, дата, число); ответ пишется в Item.AnswerJsonContent
/// как QuestionAnswer.
/// </summary>
public partial class QuestionInput : ComponentBase
{
    private string _value;

    [Parameter]
    public Question Item { get; set; }

    [Parameter]
    public QuestionnaireStatus Status { get; set; }

    [Parameter]
    public Dictionary<string, List<string>> Errors { get; set; }

    /// <summary>
    /// Тип поля ввода: "text", "date", "number"
    /// </summary>
    [Parameter]
    public string InputType { get; set; }

    protected override void OnParametersSet()
    {
        _value = string.IsNullOrEmpty(Item.AnswerJsonContent)
            ? null
            : JsonSerializer.Deserialize<QuestionAnswer>(Item.AnswerJsonContent)?.Value;
    }

    private void _onChange(ChangeEventArgs args)
    {
        _value = args.Value?.ToString();
        Item.AnswerJsonContent = JsonSerializer.Serialize(new QuestionAnswer { Value = _value });
    }
}

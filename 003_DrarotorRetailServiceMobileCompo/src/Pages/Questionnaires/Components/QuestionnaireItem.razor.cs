/*
 * Shows one questionnaire. It flags question types this build cannot handle. For autocalculation
 * questionnaires it totals the answers against a plan value and picks a panel colour by how far
 * the total exceeds the plan. Item is reprocessed on each parameter update once it is present and
 * not loading. _save sends every current answer through the state manager and reports to the
 * parent through OnSaved or OnError.
 */
using System.Globalization;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.JsonData;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Commands;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums;
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Enums;
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.Questionnaires.Components;

public partial class QuestionnaireItem : ComponentBase
{
    [Inject] protected INotifierService NotifierService { get; set; } = null!;
    [Inject] private QuestionnaireClient ApiClient { get; set; } = null!;
    [Inject] private IStateManager StateManager { get; set; } = null!;
    
    [Parameter] public QuestionnaireInfo? Item { get; set; }
    [Parameter] public bool IsComplited { get; set; }
    [Parameter] public bool IsLoadingItem { get; set; }
    [Parameter] public EventCallback<int> OnSaved { get; set; }
    [Parameter] public EventCallback<string> OnError { get; set; }
    [Parameter] public QuestionnaireConfig Config { get; set; } = null!;
    
    /// <summary>
    /// After HandleResponse, _save treats null as success and non-null as failure, reading the
    /// "summary" key for a message when it exists.
    /// </summary>
    private Dictionary<string, List<string>>? _errors = [];
    /// <summary>
    /// Set when any question's type value is outside the QuestionType enum; several such questions
    /// just set the same message again.
    /// </summary>
    private string? _notSupportQuestionType;
    private decimal _sumResult;
    private decimal _planValue;
    
    protected override void OnInitialized()
    {
        base.OnInitialized();
        if (Item != null && !IsLoadingItem)
        {
            _handleItem();
        }
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        // Runs on every parameter update, not only the first, so a newly supplied Item gets the
        // same support check and sum; skipped while IsLoadingItem is true.
        if (Item != null && !IsLoadingItem)
        {
            _handleItem();
        }
    }

    private void _handleItem()
    {
        // проверка на поддержку вопросов в приложении (обратная совместимость)
        foreach (Question q in Item!.Questions)
        {
            if (!Enum.IsDefined(typeof(QuestionType), q.Type))
            {
                _notSupportQuestionType =
                    "Данный опрос не поддерживается в данной версии. Необходимо обновить приложение либо написать в СД";
            }
        }
        
        // авторасчет
        if (Item.Type == QuestionnaireType.Autocalculation )
        {
            // The plan comes from the store-level JSON; a missing plan counts as zero, so any
            // positive sum exceeds it.
            QuestionnaireStoreAutocalculatableJsonContent json = JsonSerializer.Deserialize<QuestionnaireStoreAutocalculatableJsonContent>(Item.StoreJsonContent)!;
            _planValue = json.Plan ?? 0;
            _updateSum();
        }
    }

    /// <summary>
    /// Multiplies each parsed answer by its question's price and adds the products. For example,
    /// answers "2,5" and "4" with prices 10 and 3 give 2.5*10 + 4*3 = 37.
    /// </summary>
    private void _updateSum()
    {
        decimal value = 0;
        foreach (Question question in Item!.Questions)
        {
            // A comma is taken as the decimal separator like a dot, then parsed with the invariant culture.
            // Answers that do not parse, such as empty text, add nothing rather than failing.
            if (decimal.TryParse(JsonSerializer.Deserialize<QuestionAnswer>(question.AnswerJsonContent)!.Value?.Replace(',', '.'),
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture, out decimal a))
            {
                decimal itemValue = JsonSerializer.Deserialize<QuestionAutocalculatableJsonContent>(question.JsonContent)!.PricePerItem;
                value += a * itemValue;
            }
        }

        _sumResult = value;
    }

    private async Task _save()
    {
        // The loader stays up across the API call and the parent callbacks, and is hidden only
        // after either OnSaved or OnError returns.
        NotifierService.ShowLoader();
        (await StateManager.ExecApi(() => ApiClient.SaveAnswersAsync(new SaveQuestionnaireAnswersCommand()
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            QuestionnaireStoreId = Item!.Id,
            Answers = Item.Questions.Select(q =>
            {
                // Each answer keeps its existing AnswerId and the raw answer JSON, so the whole
                // questionnaire is sent, not only changed answers.
                return new Domain.Questionnaires.Models.QuestionnaireAnswer()
                {
                    JsonContent = q.AnswerJsonContent,
                    QuestionId = q.Id,
                    Id = q.AnswerId,
                };
            }).ToList()
        }))).HandleResponse(ref _errors);
        if (_errors == null)
        {
            await OnSaved.InvokeAsync(Item.Id);
        }
        else
        {
            if (_errors.ContainsKey("summary"))
            {
                await OnError.InvokeAsync(_errors["summary"].FirstOrDefault());
            }
            else
            {
                await OnError.InvokeAsync("Не удалось отправить результаты опроса! Пожалуйста, проверьте корректность заполнения ответов");

            }
        }
        NotifierService.HideLoader();
    }

    private string GetBottomMargin(QuestionnaireType? type)
    {
        // Autocalculation questionnaires get 90px; Basic, any other type and null get 60px.
        return type switch
        {
            QuestionnaireType.Basic => "margin-bottom: 60px",
            QuestionnaireType.Autocalculation => "margin-bottom: 90px",
            _ => "margin-bottom: 60px",
        };
    }

    private string GetAutocalculatableColor()
    {
        // Example with MaxAvailablePlanExcess 5 and a plan of 100: a sum of 106 gives panel_error,
        // 103 gives panel_warning, and 100 or less gives panel_success.
        if (_sumResult - _planValue > Config.MaxAvailablePlanExcess)
        {
            return "panel_error";
        }
        if (_sumResult - _planValue > 0)
        {
            return "panel_warning";
        }
        return "panel_success";
    }
}

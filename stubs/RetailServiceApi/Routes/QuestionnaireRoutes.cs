// Stand-in for the chain's API server: QuestionnaireClient routes (questionnaires of the store and the
// employee; saved answers are checked, kept and shown as answered).
using System.Globalization;
using System.Text.Json;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Enums;
using Drarotor.RetailService.Mobile.Domain.QuestionTypeLogic.Models;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Commands;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Enums;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.JsonData;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Queries;

namespace RetailServiceApi.Routes;

public static class QuestionnaireRoutes
{
    public static void MapQuestionnaire(this WebApplication app)
    {
        var api = app.MapGroup("api/Questionnaire");

        api.MapPost("GetList", (GetListQuestionnairesQuery q, StubState s) =>
        {
            var items = s.Questionnaires
                .Where(x => x.Status != QuestionnaireStatus.Deleted && (!q.OnlyWithoutAnswers || !x.HaveAnswers))
                .OrderByDescending(x => x.CreateDt)
                .Cast<Questionnaire>()
                .ToList();
            return new PaginatedQuestionnaireItems { TotalCount = items.Count, Items = items.Page(q.PageIndex, q.PageSize) };
        });

        api.MapPost("GetConfig", (StoreEmployeeArgs a, StubState s) =>
            new QuestionnaireConfig { MaxAvailablePlanExcess = s.QuestionnaireMaxPlanExcess });

        api.MapPost("GetItem", (GetQuestionnaireQuery q, StubState s) =>
            s.Questionnaires.FirstOrDefault(x => x.Id == q.QuestionnaireStoreId)
            ?? s.Questionnaires.FirstOrDefault(x => x.QuestionnaireId == q.QuestionnaireId)
            ?? new QuestionnaireInfo().Error("Опрос не найден"));

        api.MapPost("SaveAnswers", (SaveQuestionnaireAnswersCommand c, HttpContext ctx, StubState s) =>
        {
            var result = new CommandResponse();
            var questionnaire = s.Questionnaires.FirstOrDefault(x => x.Id == c.QuestionnaireStoreId);
            if (questionnaire == null || questionnaire.Status is QuestionnaireStatus.Closed or QuestionnaireStatus.Deleted)
            {
                return result.Error(questionnaire == null ? "Опрос не найден" : "Опрос завершён, ответы больше не принимаются");
            }

            decimal sum = 0;
            foreach (var question in questionnaire.Questions)
            {
                var values = _values(c.Answers.FirstOrDefault(a => a.QuestionId == question.Id)?.JsonContent);
                var field = question.Id.ToString();
                if (values.Count == 0)
                {
                    if (question.IsMandatory)
                    {
                        result.SetFieldError(field, "Ответьте на вопрос");
                    }
                    continue;
                }
                switch (question.Type)
                {
                    case QuestionType.Option:
                        var options = JsonSerializer.Deserialize<QuestionOptionItem>(question.JsonContent);
                        if (!options.OwnAnswer && values.Any(v => !options.Answers.Any(o => o.Value == v)))
                            result.SetFieldError(field, "Выберите один из вариантов");
                        else if (!options.MultipleAnswers && values.Count > 1)
                            result.SetFieldError(field, "Выберите один вариант");
                        break;
                    case QuestionType.Date:
                        if (!DateTime.TryParse(values[0], CultureInfo.InvariantCulture, out _))
                            result.SetFieldError(field, "Укажите дату");
                        break;
                    case QuestionType.Phone:
                        if (values[0].Count(char.IsDigit) is not (10 or 11))
                            result.SetFieldError(field, "Укажите номер телефона");
                        break;
                    case QuestionType.Card or QuestionType.Psp or QuestionType.Autocalculatable:
                        if (!decimal.TryParse(values[0], NumberStyles.Any, CultureInfo.InvariantCulture, out var number) || number < 0)
                            result.SetFieldError(field, "Укажите число");
                        else if (question.Type == QuestionType.Autocalculatable)
                            sum += number * JsonSerializer.Deserialize<QuestionAutocalculatableJsonContent>(question.JsonContent).PricePerItem;
                        break;
                }
            }
            if (questionnaire.Type == QuestionnaireType.Autocalculation)
            {
                var plan = JsonSerializer.Deserialize<QuestionnaireStoreAutocalculatableJsonContent>(questionnaire.StoreJsonContent).Plan ?? 0;
                if (sum - plan > s.QuestionnaireMaxPlanExcess)
                {
                    result.SetSummaryError($"Итого {sum} руб. превышает план {plan} руб. более чем на {s.QuestionnaireMaxPlanExcess} руб.");
                }
            }
            if (!result.IsSuccess)
            {
                return result;
            }

            foreach (var question in questionnaire.Questions)
            {
                var answer = c.Answers.FirstOrDefault(a => a.QuestionId == question.Id);
                question.AnswerJsonContent = answer?.JsonContent ?? question.AnswerJsonContent;
                question.AnswerId = answer == null ? question.AnswerId : answer.Id ?? question.AnswerId ?? s.NextId();
            }
            questionnaire.HaveAnswers = true;
            questionnaire.SaveAnswersDt = DateTime.Now;
            questionnaire.EmployeeLastEdit = ctx.Me().Profile.FullName;
            return result;
        });
    }

    /// <summary>
    /// The non-empty values of an answer: {"Value": ...} for a typed answer, {"Answers": [{"Value": ...}]}
    /// for chosen options.
    /// </summary>
    static List<string> _values(string json)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            return new List<string>();
        }
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        var selected = JsonSerializer.Deserialize<QuestionOptionSelectedItems>(json, options);
        var values = selected?.Answers?.Count > 0
            ? selected.Answers.Select(a => a.Value)
            : new[] { JsonSerializer.Deserialize<QuestionAnswer>(json, options)?.Value };
        return values.Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => v.Trim()).ToList();
    }
}

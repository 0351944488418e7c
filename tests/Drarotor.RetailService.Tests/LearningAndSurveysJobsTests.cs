/*
 * Two UI tests sign in, render the video lessons page and the questionnaires page, and drive them
 * through bUnit selectors. They check the results both in the rendered markup and in the in-memory
 * server state. The video test filters lessons by search text and by tab, opens one lesson in a
 * bottom sheet, then fetches the video source over HTTP to prove it is served as MP4. The
 * questionnaire test first saves an unanswered form to get the server's field errors, then fills
 * every kind of question and saves again. It then checks the live total of an auto-calculated
 * order. Each test signs in before rendering its page.
 */
using Bunit;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using Drarotor.RetailService.Common.Domain;
using QuestionnairesPage = Drarotor.RetailService.Mobile.Components.Pages.Questionnaires.Index;
using VideoLessonsPage = Drarotor.RetailService.Mobile.Components.Pages.VideoLessons.Index;

namespace Drarotor.RetailService.Tests;

public class LearningAndSurveysJobsTests : NetworkTestContext
{
    private const string Sheet = ".dialog_overlay_show";

    [Fact]
    public async Task Job19_WatchTrainingVideos()
    {
        await SignInAsync();
        // The page is rendered with the retail purpose, so the first list holds the retail
        // lessons; the "Ломбард" tab click further down switches to the pawn ones.
        var page = Render<VideoLessonsPage>(p => p.Add(x => x.InitPurposeType, StoreType.Retail));
        // A local function rather than a variable, so each call queries the current markup and
        // sees re-renders, which the retried Until lambdas depend on.
        string[] lessons() => page.FindAll(".separate_bottom_light.touch").Select(l => l.TextContent).ToArray();

        // Until retries the assertion because the lessons load asynchronously after the first
        // render.
        page.Until(() => Assert.Equal(2, lessons().Length));
        Assert.Contains("Техника продаж", lessons()[0]);

        await page.ChangeAsync("input[placeholder='Строка поиска']", "нет такого урока");
        // A search with no match shows the empty-state text instead of an empty list.
        Assert.Contains("Нет видео", page.Markup);

        // The pawn tab clears the search.
        await page.ClickAsync("ul.tab .touch:contains('Ломбард')");
        page.Until(() => Assert.Equal(2, lessons().Length));
        // An empty value attribute proves that the tab switch reset the search field as well as
        // the list.
        Assert.Equal("", page.Find("input[placeholder='Строка поиска']").GetAttribute("value"));
        await page.ChangeAsync("input[placeholder='Строка поиска']", "документы");
        // Assert.Single both checks that exactly one lesson matches "документы" and returns it for
        // the Contains check.
        Assert.Contains("Залоговый билет", Assert.Single(lessons()));

        // Tapping the only remaining lesson opens it in the overlay sheet.
        await page.ClickAsync(".separate_bottom_light.touch");
        var src = page.Find($"{Sheet} video source").GetAttribute("src");
        // The source URL is the API base address plus the file path, here for lesson file 204.
        Assert.Equal(ApiBaseAddress + "Application/GetFileVideo/204.mp4", src);
        Assert.Contains("залог, документы", page.Find(Sheet).TextContent);
        // A real HttpClient request to the test server proves the file is actually served; the
        // using disposes the response.
        using var video = await new HttpClient().GetAsync(src);
        Assert.True(video.IsSuccessStatusCode, video.StatusCode.ToString());
        Assert.Equal("video/mp4", video.Content.Headers.ContentType?.MediaType);
    }

    [Fact]
    public async Task Job22_AnswerQuestionnaire()
    {
        await SignInAsync();
        var page = Render<QuestionnairesPage>();
        const string form = ".dialog_overlay_show .dialog_panel_bottom";
        // Finds a question by a substring of its header, so short captions such as "Сколько
        // коробок" or "с браком" are enough.
        IElement question(string caption) => page.Find($"{form} .form_control:has(.input_header:contains('{caption}'))");

        page.Until(() => Assert.Equal(3, page.FindAll(".separate_bottom_light.touch").Count));
        await page.ClickAsync(".separate_bottom_light.touch:contains('Оценка работы склада')");
        // The form is open once all six questions of this questionnaire are rendered.
        page.Until(() => Assert.Equal(6, page.FindAll($"{form} .form_control:has(.input_header)").Count));

        // Unanswered mandatory questions: the server's field errors under them, the pop-up, nothing kept.
        await page.ClickAsync($"{form} button:contains('Сохранить')");
        // The pop-up is the direct .dialog child of the overlay, which keeps it apart from the
        // bottom panel holding the form.
        page.Until(() => Assert.Contains("Не удалось отправить результаты опроса!", page.Find(".dialog_overlay_show > .dialog").TextContent));
        Assert.Equal("Ответьте на вопрос", question("Как быстро приходят поставки?").QuerySelector(".error")?.TextContent);
        Assert.Equal("Ответьте на вопрос", question("Сколько коробок").QuerySelector(".error")?.TextContent);
        // "Ваши предложения" is not mandatory, so it gets no error.
        Assert.Null(question("Ваши предложения").QuerySelector(".error"));
        // The rejected save left the server copy without answers.
        Assert.False(ServerState.Questionnaires.Single(q => q.Id == 301).HaveAnswers);
        // The pop-up must be closed before the form underneath can be filled.
        await page.ClickAsync(".dialog_overlay_show > .dialog button:contains('Закрыть')");

        // The element is passed as a lambda so it is found again after each re-render.
        await page.ChangeAsync(() => question("Как быстро приходят поставки?").QuerySelector("label:contains('Вовремя') input"), true);
        await page.ChangeAsync(() => question("с браком").QuerySelector("label:contains('Серебро') input"), true);
        // The free-text "Свой вариант" answer is stored next to the checked option, as the JSON
        // check below shows.
        await page.ChangeAsync(() => question("с браком").QuerySelector("input[placeholder='Свой вариант']"), "Упаковка");
        await page.ChangeAsync(() => question("Дата последней поставки").QuerySelector("input[type=date]"), "2025-06-10");
        await page.ChangeAsync(() => question("Ваши предложения").QuerySelector("input[type=text]"), "Чаще привозить");
        await page.ChangeAsync(() => question("Телефон для связи").QuerySelector("input"), "89161234567");
        await page.ChangeAsync(() => question("Сколько коробок").QuerySelector("input[type=number]"), "3");
        await page.ClickAsync($"{form} button:contains('Сохранить')");

        // A successful save closes the form entirely.
        page.Until(() => Assert.Empty(page.FindAll(form)));
        Assert.Contains("Пройдено", page.Find(".separate_bottom_light.touch:contains('Оценка работы склада')").TextContent);
        // Answered but still open is in progress; a completed questionnaire is a success.
        Assert.Contains("panel_in_progress", page.Find(".separate_bottom_light.touch:contains('Оценка работы склада') small:contains('Пройдено')").ClassName);
        Assert.Contains("panel_success", page.Find(".separate_bottom_light.touch:contains('Обучение персонала') small:contains('Завершено')").ClassName);
        var saved = ServerState.Questionnaires.Single(q => q.Id == 301);
        Assert.True(saved.HaveAnswers);
        Assert.Equal("""{"Answers":[{"Value":"Серебро"},{"Value":"Упаковка"}]}""", Regex.Unescape(saved.Questions.Single(q => q.Id == 3012).AnswerJsonContent));
        Assert.Contains("3", saved.Questions.Single(q => q.Id == 3016).AnswerJsonContent);

        // The auto-calculated order: the total follows the amounts typed.
        await page.ClickAsync(".separate_bottom_light.touch:contains('Заказ расходных материалов')");
        page.Until(() => Assert.Equal(3, page.FindAll($"{form} .form_control:has(.input_header)").Count));
        await page.InputAsync(() => question("Пакеты подарочные").QuerySelector("input"), "2");
        await page.InputAsync(() => question("Кассовая лента").QuerySelector("input"), "10");
        // Typing amounts 2 and 10 updates the total at once; the expected text uses the same N2
        // format, so the separators match the current culture.
        Assert.Contains($"{1300m:N2} / {5000m:N2} руб.", page.Find($"{form} .questionnaire_autocalculatable_result").TextContent);
        await page.ClickAsync($"{form} button:contains('Сохранить')");
        // This save is confirmed only through the server's answer flag.
        page.Until(() => Assert.True(ServerState.Questionnaires.Single(q => q.Id == 302).HaveAnswers));
    }
}

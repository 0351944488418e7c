/*
 * Tests three list pages backed by the fake server: news with paging, contests with winners, and
 * worker tasks with a status filter and completion. Each test signs in, renders the page and waits
 * for the list rows. It then opens an item in the dialog matched by Sheet and checks the dialog's
 * text or the server state it changed.
 */
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Domain.News;
using ContestsPage = Drarotor.RetailService.Mobile.Components.Pages.Contests.Index;
using NewsPage = Drarotor.RetailService.Mobile.Components.Pages.News.Index;
using WorkerTasksPage = Drarotor.RetailService.Mobile.Components.Pages.WorkerTasks.Index;

namespace Drarotor.RetailService.Tests;

public class NewsContestsTasksJobsTests : NetworkTestContext
{
    private const string Sheet = ".dialog_overlay_show";

    [Fact]
    public async Task Job15_ReadCompanyNews()
    {
        await SignInAsync();
        // Nine year-old items are added so the list spans more than one page: the first load shows
        // 10 rows, and loading more shows all 12, the seeded items plus these nine, with the
        // load-more link gone.
        for (var i = 1; i <= 9; i++)
        {
            ServerState.News.Add(new NewsInfo { Id = 200 + i, Caption = $"Старая новость {i}", ShortDescription = "-", CreateDt = DateTime.Today.AddYears(-1).AddDays(i) });
        }
        var page = Render<NewsPage>();

        page.Until(() => Assert.Equal(10, page.FindAll(".separate_bottom_light.touch").Count));
        // The newest seeded item sorts ahead of the year-old ones.
        Assert.Contains("Открытие нового магазина на Ленинском", page.FindAll(".separate_bottom_light.touch")[0].TextContent);
        await page.ClickAsync("span:contains('Загрузить ещё')");
        page.Until(() => Assert.Equal(12, page.FindAll(".separate_bottom_light.touch").Count));
        Assert.Empty(page.FindAll("span:contains('Загрузить ещё')"));

        // Clicking the first row opens that item in the dialog.
        await page.ClickAsync(".separate_bottom_light.touch");
        var sheet = page.Find(Sheet).TextContent;
        Assert.Contains("Поздравляем коллег!", sheet);
        Assert.Contains("Отдел маркетинга", sheet);
    }

    [Fact]
    public async Task Job16_BrowseContestsAndSeeWinners()
    {
        await SignInAsync();
        var page = Render<ContestsPage>();

        page.Until(() => Assert.Equal(3, page.FindAll(".separate_bottom_light.touch").Count));
        await page.ClickAsync(".separate_bottom_light.touch:contains('Максимальный чек мая')");

        page.Until(() => Assert.Contains("Победители", page.Find(Sheet).TextContent));
        // Rows of every element after the winners heading are read in document order, so the order
        // of the winners is checked as well.
        var winners = page.FindAll($"{Sheet} h5:contains('Победители') ~ * tr").Select(r => r.TextContent).ToList();
        Assert.Equal(2, winners.Count);
        Assert.Contains("Орлова Мария Андреевна", winners[0]);
        Assert.Contains("Иванова Анна Сергеевна", winners[1]);
    }

    [Fact]
    public async Task Job18_WorkThroughAssignedTasks()
    {
        await SignInAsync();
        var photo = new FileItem { Name = "done.png", ContentType = "image/png", Data = TestFiles.Png() };
        // The picker returns this photo when the sheet's gallery button is pressed.
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true).SetResult(photo);
        var page = Render<WorkerTasksPage>();
        string[] captions() => page.FindAll(".separate_bottom_light.touch").Select(t => t.TextContent).ToArray();

        page.Until(() => Assert.Equal(2, captions().Length));
        Assert.Contains("Активные задачи", page.Find("h2").TextContent);
        Assert.Contains("Обновить ценники на серебро", captions()[0]);

        // The select's value switches the list between active and completed tasks, and the heading
        // follows.
        await page.ChangeAsync("select", "Completed");
        page.Until(() => Assert.Contains("Выполненные задачи", page.Find("h2").TextContent));
        Assert.Contains("Разместить баннер", Assert.Single(captions()));

        await page.ChangeAsync("select", "Active");
        page.Until(() => Assert.Equal(2, captions().Length));
        await page.ClickAsync(".separate_bottom_light.touch:contains('Обновить ценники на серебро')");
        page.Until(() => Assert.Contains("До начала распродажи", page.Find(Sheet).TextContent));
        await page.InputAsync(() => page.Find($"{Sheet} textarea"), "Ценники заменены");
        await page.ClickAsync($"{Sheet} button:contains('из галереи')");
        await page.ClickAsync($"{Sheet} button:contains('Выполнить')");

        // After completion, the sheet shows a completion date and the comment, the row caption
        // changes, and server task 11 holds the comment and the picked file's bytes.
        page.Until(() => Assert.Contains("Дата выполнения", page.Find(Sheet).TextContent));
        Assert.Contains("Ценники заменены", page.Find(Sheet).TextContent);
        Assert.Contains("выполнена", captions()[0]);
        var task = ServerState.WorkerTasks.Single(t => t.Id == 11);
        Assert.True(task.IsCompleted);
        Assert.Equal("Ценники заменены", task.AssigneeComment);
        Assert.Equal(photo.Data, ServerState.GetFile(task.FileId).Bytes);
    }
}

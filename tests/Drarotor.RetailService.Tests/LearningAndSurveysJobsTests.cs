using Bunit;
using Drarotor.RetailService.Common.Domain;
using VideoLessonsPage = Drarotor.RetailService.Mobile.Components.Pages.VideoLessons.Index;

namespace Drarotor.RetailService.Tests;

public class LearningAndSurveysJobsTests : NetworkTestContext
{
    private const string Sheet = ".dialog_overlay_show";

    [Fact]
    public async Task Job19_WatchTrainingVideos()
    {
        await SignInAsync();
        var page = Render<VideoLessonsPage>(p => p.Add(x => x.InitPurposeType, StoreType.Retail));
        string[] lessons() => page.FindAll(".separate_bottom_light.touch").Select(l => l.TextContent).ToArray();

        page.Eventually(() => Assert.Equal(2, lessons().Length));
        Assert.Contains("Техника продаж", lessons()[0]);

        await page.ChangeAsync("input[placeholder='Строка поиска']", "нет такого урока");
        Assert.Contains("Нет видео", page.Markup);

        // The pawn tab clears the search.
        await page.ClickAsync("ul.tab .touch:contains('Ломбард')");
        page.Eventually(() => Assert.Equal(2, lessons().Length));
        Assert.Equal("", page.Find("input[placeholder='Строка поиска']").GetAttribute("value"));
        await page.ChangeAsync("input[placeholder='Строка поиска']", "документы");
        Assert.Contains("Залоговый билет", Assert.Single(lessons()));

        await page.ClickAsync(".separate_bottom_light.touch");
        var src = page.Find($"{Sheet} video source").GetAttribute("src");
        Assert.Equal(ApiBaseAddress + "Application/GetFileVideo/204.mp4", src);
        Assert.Contains("залог, документы", page.Find(Sheet).TextContent);
        using var video = await new HttpClient().GetAsync(src);
        Assert.True(video.IsSuccessStatusCode, video.StatusCode.ToString());
        Assert.Equal("video/mp4", video.Content.Headers.ContentType?.MediaType);
    }
}

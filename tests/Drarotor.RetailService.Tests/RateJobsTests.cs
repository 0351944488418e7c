/*
 * Checks the showcase and promo-material rating pages, and the service-desk panel of a promo
 * photo, against ServerState. _open signs in, hooks the scanner and camera, and answers the
 * gallery picker with gallery.png. It then renders the page and waits for its task text and for
 * the previews to replace the small loader. _takePhoto taps a camera button and feeds camera.png,
 * so stored file names tell gallery and camera photos apart. Save stays disabled until every item
 * has a photo, and saving moves the task to the merchandising status.
 */
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Pages.PromoMaterialRates.Components;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums;
using SixLabors.ImageSharp;
using PromoMaterialRatesPage = Drarotor.RetailService.Mobile.Components.Pages.PromoMaterialRates.Index;
using ShowcaseRatesPage = Drarotor.RetailService.Mobile.Components.Pages.ShowcaseRates.Index;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Jobs 37-39: showcase and promo-material photos for rating, and service-desk tickets on a promo photo.
/// </summary>
public class RateJobsTests : AppTestContext
{
    /// <summary>
    /// T is the page component; loaded is text that only appears once the task list has come back.
    /// </summary>
    async Task<IRenderedComponent<T>> _open<T>(string loaded) where T : Microsoft.AspNetCore.Components.IComponent
    {
        await SignInAsync();
        // The hooks are set before Render, since the page can call them while it loads.
        CatchScannerAndCamera();
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true).SetResult(TestFiles.Photo("gallery.png"));
        var page = Render<T>();
        await page.UntilAsync(() => Assert.Contains(loaded, page.Markup));
        // The stored photos' previews are loaded.
        await page.UntilAsync(() => Assert.DoesNotContain("loader_small_v2.svg", page.Markup));
        return page;
    }

    async Task _takePhoto<T>(IRenderedComponent<T> page, int item) where T : Microsoft.AspNetCore.Components.IComponent
    {
        // The item-th success-styled button on the whole page is taken as that item's camera
        // button.
        page.FindAll("button.block_info_alt_success")[item].Click();
        // InvokeAsync runs Camera on the renderer's dispatcher, so the component state it changes
        // is updated on the renderer's own context.
        await page.InvokeAsync(() => Camera(TestFiles.Photo("camera.png")));
    }

    [Fact]
    public async Task Job37_PhotographShowcasesForRating()
    {
        var page = await _open<ShowcaseRatesPage>("1 - Островная - Золото");
        // Key 4101 ties the test to the task record the server serves to this page.
        var task = ServerState.ShowcaseTasks["4101"];
        Assert.Contains("Фото размыто, переснимите", page.Markup);
        // Not every showcase has a photo yet.
        Assert.True(page.Find("button:contains('Сохранить')").HasAttribute("disabled"));

        // Showcase 1 from the gallery, the rejected showcase 2 and showcase 3 by camera.
        page.FindAll("button.block_info_alt")[0].Click();
        // The first answer gets a PhotoId only after the gallery upload has reached the server.
        await page.UntilAsync(() => Assert.NotNull(task.PhotoAnswers[0].PhotoId));
        await _takePhoto(page, 1);
        await _takePhoto(page, 2);
        await page.UntilAsync(() => Assert.All(task.PhotoAnswers, a => Assert.Equal(ShowcaseRatePhotoStatus.Draft, a.Status)));
        // Answer order follows the showcase order on the page: the gallery shot first, then the
        // two camera shots.
        Assert.Equal(["gallery.png", "camera.png", "camera.png"], task.PhotoAnswers.Select(a => ServerState.GetFile(a.FileId).Name));

        // A quarter turn of showcase 1's photo is made on the server.
        page.FindAll("button:contains('вправо')")[0].Click();
        // A quarter turn swaps the sides, so a width of 6 shows the stored file itself was
        // rewritten.
        await page.UntilAsync(() => Assert.Equal(6, Image.Identify(ServerState.GetFile(task.PhotoAnswers[0].FileId).Bytes).Width));

        page.Find("button:contains('Сохранить')").Click();
        await page.UntilAsync(() => Assert.Contains("На проверке", page.Markup));
        Assert.Equal(ShowcaseRateTaskStatus.MerchandisingProcesses, task.Status);
        Assert.All(task.PhotoAnswers, a => Assert.Equal(ShowcaseRatePhotoStatus.Send, a.Status));
    }

    [Fact]
    public async Task Job38_PhotographPromoMaterialsForRating()
    {
        var page = await _open<PromoMaterialRatesPage>("1 - Баннер «Летняя распродажа»");
        var task = ServerState.PromoTasks["4101"];
        Assert.Contains("Принято", page.Markup);
        // The rejected count sits in a second small element after its label, hence a regex over
        // the markup.
        Assert.Matches(@"Отклонено: </small>\s*<small[^>]*>2<", page.Markup);
        Assert.True(page.Find("button:contains('Сохранить')").HasAttribute("disabled"));

        // The hint of the banner.
        page.Find("span:has(i.la-question-circle)").Click();
        await page.UntilAsync(() => Assert.Contains("нижний край на высоте 1,5 м", page.Markup));

        // Only the rejected item, then a new photo for it from the gallery.
        page.Find("input[type=checkbox]").Change(true);
        // With the filter on, only one heading is left, so the first gallery button belongs to the
        // rejected item, which is answer 1 on the server.
        await page.UntilAsync(() => Assert.Single(page.FindAll("h5 > strong")));
        page.FindAll("button.block_info_alt")[0].Click();
        await page.UntilAsync(() => Assert.Equal(PromoMaterialRatePhotoStatus.Draft, task.PhotoAnswers[1].Status));
        page.Find("input[type=checkbox]").Change(false);
        // Clearing the filter brings back all three items, so index 0 below is the first item
        // again.
        await page.UntilAsync(() => Assert.Equal(3, page.FindAll("h5 > strong").Count));

        await _takePhoto(page, 0);
        // Save turns enabled once the first item has its photo as well.
        await page.UntilAsync(() => Assert.False(page.Find("button:contains('Сохранить')").HasAttribute("disabled")));
        Assert.Equal("camera.png", ServerState.GetFile(task.PhotoAnswers[0].FileId).Name);

        page.Find("button:contains('Сохранить')").Click();
        await page.UntilAsync(() => Assert.Contains("На проверке", page.Markup));
        Assert.Equal(PromoMaterialRateTaskStatus.MerchandisingProcesses, task.Status);
    }

    [Fact]
    public async Task Job39_LinkServiceDeskTicketsToPromoPhoto()
    {
        var page = await _open<PromoMaterialRatesPage>("Подробнее");
        // Answer 1 is the photo whose details start with one linked ticket.
        var answer = ServerState.PromoTasks["4101"].PhotoAnswers[1];
        page.Find("div.touch:contains('Подробнее(1)')").Click();
        await page.UntilAsync(() => Assert.Contains("Актуально на", page.FindComponent<PromoMaterialRateDetailsItem>().Markup));
        var details = page.FindComponent<PromoMaterialRateDetailsItem>();
        Assert.Contains("[SR-1001] Заменить крепление воблера", details.Markup);

        // "+" stays off while the field is blank.
        Assert.True(details.Find("button.button_active").HasAttribute("disabled"));

        // An unknown ticket: the server's message in a pop-up, nothing linked.
        details.Find("input[placeholder='SR-XXXX']").Input("sr-9999");
        details.Find("button.button_active").Click();
        await details.UntilAsync(() => Assert.Contains("Заявка SR-9999 не найдена", details.Markup));
        details.Find("button:contains('Закрыть')").Click();
        // The unknown code leaves only the ticket that was already linked.
        Assert.Single(answer.JiraTickets);

        // Spaces are dropped and the code upper-cased.
        details.Find("input[placeholder='SR-XXXX']").Input(" sr-1003 ");
        details.Find("button.button_active").Click();
        await details.UntilAsync(() => Assert.Contains("[SR-1003] Нет штендера у входа", details.Markup));
        // The new ticket is added after the existing one.
        Assert.Equal(["SR-1001", "SR-1003"], answer.JiraTickets.Select(t => t.Code));

        // The refresh reads the tickets' current state; a tap copies a code.
        ServerState.ServiceDeskTickets.First(t => t.Code == "SR-1003").Status = "Выполнена";
        details.Find("button.button_link:has(i.la-redo-alt)").Click();
        await details.UntilAsync(() => Assert.Contains("Выполнена", details.Markup));
        details.Find("a:contains('SR-1001')").Click();
        // VerifyInvoke fails if the copy call was never made; its first argument is the code that
        // was tapped.
        Assert.Equal("SR-1001", JSInterop.VerifyInvoke("BlazorExtension.copyTextToClipboard").Arguments[0]);
    }
}

/*
 * Tests the pawn-store photo pages: photographing the pledged items of a pawn ticket, and adding,
 * sending, replacing and deleting photos of a client's documents. _open signs in with the pawn
 * store's credentials and sets the test up to feed scans and camera shots. It also makes the
 * gallery picker return gallery.png, so gallery and camera images can be told apart by file name
 * in ServerState afterwards.
 */
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using SixLabors.ImageSharp;
using PartnerDocumentsPage = Drarotor.RetailService.Mobile.Components.Pages.LombardPartnerDocuments.Index;
using PawnPzForPhotosPage = Drarotor.RetailService.Mobile.Components.Pages.PawnPzForPhotos.Index;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Jobs 40-41 of the pawn store: photos of pledged items and of a client's documents.
/// </summary>
public class PawnJobsTests : AppTestContext
{
    async Task<IRenderedComponent<T>> _open<T>() where T : Microsoft.AspNetCore.Components.IComponent
    {
        await SignInAsync("pawn201", "Pawn201!");
        CatchScannerAndCamera();
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true).SetResult(TestFiles.Photo("gallery.png"));
        return Render<T>();
    }

    [Fact]
    public async Task Job40_PhotographPledgeItems()
    {
        var page = await _open<PawnPzForPhotosPage>();
        var ticket = ServerState.PawnTickets.First(t => t.ZbCode == "0012345678");

        // An empty number sends nothing: the prompt stays, with no error.
        page.Find("button[title='Выполнить поиск']").Click();
        Assert.Contains("отсканировать QR-code или ввести номер ЗБ", page.Markup);
        Assert.DoesNotContain("не найден", page.Markup);

        page.Find("button[title='Сканировать']").Click();
        await page.InvokeAsync(() => Scanner("0012345678"));
        await page.UntilAsync(() => Assert.Contains("Кольцо золотое 585", page.Markup));
        Assert.Contains("Общий вес:", page.Markup);
        // Two of the three items have no photo yet.
        Assert.True(page.Find("button:contains('Сохранить')").HasAttribute("disabled"));

        // The first item is filled from the picker and the second from the camera, which matches
        // the file names checked at the end.
        page.FindAll("button.block_info_alt")[0].Click();
        page.FindAll("button.block_info_alt_success")[1].Click();
        await page.InvokeAsync(() => Camera(TestFiles.Photo("camera.png")));
        await page.UntilAsync(() => Assert.False(page.Find("button:contains('Сохранить')").HasAttribute("disabled")));

        // The server turns the first photo; the turned one is what gets saved.
        var before = page.FindAll("img")[0].GetAttribute("src");
        // Rotating makes the server return a turned image; the test waits for the src to change
        // before saving.
        page.FindAll("button:contains('вправо')")[0].Click();
        await page.UntilAsync(() => Assert.NotEqual(before, page.FindAll("img")[0].GetAttribute("src")));
        page.Find("button:contains('Сохранить')").Click();

        await page.UntilAsync(() => Assert.Contains("отсканировать QR-code или ввести номер ЗБ", page.Markup));
        // Saving returns the page to the prompt. The first two ticket items are then stored with
        // the gallery and camera file names, and their widths show the first photo was stored
        // turned.
        Assert.Equal(["gallery.png", "camera.png"], ticket.Items.Take(2).Select(i => ServerState.GetFile(i.FileId).Name));
        Assert.Equal(6, Image.Identify(ServerState.GetFile(ticket.Items[0].FileId).Bytes).Width);
        Assert.Equal(8, Image.Identify(ServerState.GetFile(ticket.Items[1].FileId).Bytes).Width);
    }

    [Fact]
    public async Task Job41_PhotographClientDocuments()
    {
        var page = await _open<PartnerDocumentsPage>();
        // documents is the server's own list for the first partner, so additions, replacements and
        // removals made through the page show up in it.
        var documents = ServerState.Partners[0].Documents;
        page.Find("button:contains('Сканировать')").Click();
        await page.InvokeAsync(() => Scanner("20-0000012345"));
        await page.UntilAsync(() => Assert.Contains("Смирнов Алексей Викторович", page.Markup));

        // The consent is not in SAP yet: open it and send it.
        page.Find("div.touch:contains('Согласие клиента на ЭП')").Click();
        page.Find("div.align_center:has(img.photoreport_card_image)").Click();
        page.Find("button:contains('Отправить в SAP')").Click();
        // Sending marks the row with panel_success and sets IsSentToSap on document 802.
        await page.UntilAsync(() => Assert.Contains("panel_success", page.Find("div.touch:contains('Согласие клиента на ЭП')").ClassName));
        Assert.True(documents.Single(d => d.Id == 802).IsSentToSap);

        // A new passport page from the gallery is uploaded at once.
        page.Do(() => page.Find("div.touch:contains('Паспорт гражданина РФ')").Click());
        page.Find("button:contains('Добавить документ')").Click();
        page.Find(".dialog_overlay_show button.block_info_alt").Click();
        await page.UntilAsync(() => Assert.Empty(page.FindAll(".dialog_overlay_show")));
        Assert.Equal(3, documents.Count);
        var added = documents[2];
        // The uploaded file is named after the document type with a .jpeg extension, not after the
        // picked file.
        Assert.Equal("Паспорт гражданина РФ.jpeg", ServerState.GetFile(added.FileId).Name);

        // Replace it with a camera shot, after the confirmation.
        page.Do(() => page.FindAll("div.align_center:has(img.photoreport_card_image)")[1].Click());
        page.Find(".dialog_overlay_show button.block_info_alt_success").Click();
        await page.InvokeAsync(() => Camera(TestFiles.Photo("camera.png")));
        await page.UntilAsync(() => Assert.Contains("Вы действительно хотите заменить файл?", page.Markup));
        // The file id is kept before the replacement so the test can check that replacing gives
        // the document a new file.
        var fileId = added.FileId;
        page.Find("button:contains('Заменить')").Click();
        await page.UntilAsync(() => Assert.Empty(page.FindAll(".dialog_overlay_show")));
        Assert.NotEqual(fileId, added.FileId);

        // Delete it, after the confirmation.
        page.Do(() => page.FindAll("div.align_center:has(img.photoreport_card_image)")[1].Click());
        page.Find(".dialog_overlay_show button.block_info_alt_error").Click();
        Assert.Contains("Вы действительно хотите удалить файл?", page.Markup);
        page.Find("button:contains('Удалить')").Click();
        // Confirming the delete takes the document out of the server's list.
        await page.UntilAsync(() => Assert.DoesNotContain(added, documents));
    }
}

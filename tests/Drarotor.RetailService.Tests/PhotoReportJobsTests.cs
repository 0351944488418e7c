/*
 * Three tests cover store photo reports: creating the month's report, the empty list for an
 * employee without a shop, and reviewing, editing, sending and deleting drafts. The JS file picker
 * is stubbed to return one fixed gallery PNG. In the creation test, camera calls are also caught
 * so the test can feed a photo through Camera. Results are read from
 * ServerState.PhotoReports["4101"] and from the stored file bytes.
 */
using AngleSharp.Dom;
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Domain.Enums;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;
using PhotoReportsPage = Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Index;

namespace Drarotor.RetailService.Tests;

public class PhotoReportJobsTests : NetworkTestContext
{
    private const string Sheet = ".dialog_overlay_show";
    /// <summary>
    /// A shared gallery image whose bytes are compared with what the server stored, to prove the
    /// upload is byte-for-byte.
    /// </summary>
    private readonly FileItem _galleryPhoto = new() { Name = "gallery.png", ContentType = "image/png", Data = TestFiles.Png(5, 4) };

    [Fact]
    public async Task Job13_CreateMonthlyStorePhotoReport()
    {
        await SignInAsync();
        // Scanner and camera calls are caught before the page renders, so the later Camera call
        // can deliver a photo to the open sheet.
        CatchScannerAndCamera();
        // Every pickFile call returns the gallery photo, whatever its arguments.
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true).SetResult(_galleryPhoto);
        // The server's live list, so counts and items read after saving reflect the page's
        // changes.
        var reports = ServerState.PhotoReports["4101"];
        var page = Render<PhotoReportsPage>();

        // The seeded newest report is from last month: "Создать" is offered.
        page.Until(() => page.Find("button:contains('Создать')"));
        await page.ClickAsync("button:contains('Создать')");

        // An empty report goes to the server, which answers in the summary.
        await page.ClickAsync($"{Sheet} button:contains('Сохранить')");
        page.Until(() => Assert.Contains("Добавьте хотя бы одну фотографию", page.Find(Sheet).TextContent));
        // The two seeded reports remain, so the empty report was not stored.
        Assert.Equal(2, reports.Count);

        await page.ClickAsync($"{Sheet} button:has(.la-image)");
        await page.ClickAsync($"{Sheet} button:has(.la-camera)");
        await page.InvokeAsync(() => Camera(new FileItem { Name = "camera.png", Data = TestFiles.Png(6, 4) }));
        // One gallery photo plus one camera photo, two cards in total.
        Assert.Equal(2, page.FindAll($"{Sheet} img.photoreport_card_image").Count);
        await page.ChangeAsync($"{Sheet} input[type=text]", "Витрины к лету");
        await page.ClickAsync($"{Sheet} button:contains('Сохранить')");

        // Once this month has a report, the page shows this notice and stops offering creation.
        page.Until(() => Assert.Contains("В этом месяце фотоотчёт уже загружен", page.Markup));
        Assert.Empty(page.FindAll("button:contains('Создать')"));
        // The newest report by CreateDate is the one just created.
        var created = reports.OrderByDescending(r => r.CreateDate).First();
        Assert.Equal(("Витрины к лету", StorePhotoReportStateEnum.Draft), (created.Comment, created.State));
        // Photos keep the order they were added in: gallery first (not camera), then camera.
        Assert.Equal([false, true], created.ImageFileInfos.Select(i => i.IsCameraSource));
        Assert.Equal(_galleryPhoto.Data, ServerState.GetFile(created.ImageFileInfos.First().FileId).Bytes);
    }

    [Fact]
    public async Task Job13_NoStore_NoReportsFound()
    {
        await SignInAsync();
        // The shop code is cleared on the server, and RefreshState reloads the signed-in profile,
        // so the page sees an employee with no store.
        ServerState.Employees.Single(e => e.Profile.EmployeeCode == "00012345").Profile.ShopCode = null;
        await StateManager.RefreshState();
        var page = Render<PhotoReportsPage>();

        page.Until(() => Assert.Contains("Не найдено отчетов", page.Markup));
    }

    [Fact]
    public async Task Job14_ReviewEditSendOrDeleteDraftPhotoReport()
    {
        await SignInAsync();
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true).SetResult(_galleryPhoto);
        var reports = ServerState.PhotoReports["4101"];
        // A second draft, Id 403, is added only to be deleted at the end.
        reports.Add(new StorePhotoReport
        {
            Id = 403, CreateDate = DateTime.Today, Comment = "Черновик на удаление", State = StorePhotoReportStateEnum.Draft,
            ImageFileInfos = [new StorePhotoReportImage { FileId = 9, CreateDate = DateTime.Today, FullPath = "Фото 1.png" }]
        });
        var draft = reports.Single(r => r.Id == 402);
        var page = Render<PhotoReportsPage>();
        // The .dialog_overlay check narrows the match to report cards. Single throws if a comment
        // text matches no card or more than one.
        IElement card(string comment) => page.FindAll(".separate_bottom_light").Single(c => c.TextContent.Contains(comment) && c.QuerySelector(".dialog_overlay") != null);

        // Review: two of three photos first, "Ещё" brings the third.
        page.Until(() => Assert.Equal(2, card("Отчёт за май").QuerySelectorAll("img.photoreport_card_image").Length));
        // Two of the three photos carry the camera-source mark.
        Assert.Equal(2, card("Отчёт за май").QuerySelectorAll(".inside_image_container_bottom .la-camera").Length);
        await page.ClickAsync(() => card("Отчёт за май").QuerySelector("button:contains('Ещё')"));
        Assert.Equal(3, card("Отчёт за май").QuerySelectorAll("img.photoreport_card_image").Length);

        // Edit: remove the first photo, add one from the gallery, change the comment.
        await page.ClickAsync(() => card("Отчёт за май").QuerySelector("button:contains('Редактировать')"));
        // The edit sheet lists one trash icon per photo, three in all.
        page.Until(() => Assert.Equal(3, page.FindAll($"{Sheet} i.la-trash").Count));
        // Find picks the first trash icon, so the first photo is removed.
        await page.ClickAsync($"{Sheet} i.la-trash");
        await page.ClickAsync($"{Sheet} button:has(.la-image)");
        await page.ChangeAsync($"{Sheet} input[type=text]", "Отчёт за май, исправлен");
        await page.ClickAsync($"{Sheet} button:contains('Сохранить')");
        page.Until(() => Assert.NotNull(card("Отчёт за май, исправлен")));
        // After removing the first photo, files 12 and 13 remain in order, and the new gallery
        // file is appended last.
        Assert.Equal([12, 13], draft.ImageFileInfos.Take(2).Select(i => i.FileId));
        Assert.Equal(_galleryPhoto.Data, ServerState.GetFile(draft.ImageFileInfos.Last().FileId).Bytes);

        // Send after the confirmation: the draft's links are gone.
        await page.ClickAsync(() => card("исправлен").QuerySelector("span:contains('Отправить')"));
        Assert.Contains("Вы уверены, что хотите отправить отчет?", page.Find(Sheet).TextContent);
        await page.ClickAsync($"{Sheet} button:contains('Отправить')");
        // A sent report no longer offers "Редактировать".
        page.Until(() => Assert.Null(card("исправлен").QuerySelector("button:contains('Редактировать')")));
        Assert.NotEqual(StorePhotoReportStateEnum.Draft, draft.State);

        // Delete after the confirmation.
        await page.ClickAsync(() => card("Черновик на удаление").QuerySelector("span:contains('Удалить')"));
        Assert.Contains("Вы уверены, что хотите удалить отчет?", page.Find(Sheet).TextContent);
        await page.ClickAsync($"{Sheet} button:contains('Удалить')");
        page.Until(() => Assert.DoesNotContain("Черновик на удаление", page.Markup));
        // The deleted draft is also gone from the server's list.
        Assert.DoesNotContain(reports, r => r.Id == 403);
    }
}

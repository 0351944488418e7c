/*
 * Drives the store's photo-task page end to end against ServerState. One test picks a catalogue
 * photo from the device, turns another card's preview and confirms the task. The other test
 * photographs a client task, deletes an image, rejects the task with a typed reason, then turns
 * and sends a manager task's photo. Both tests find cards by barcode text through _card and
 * compare the page with records the page changes through the server. Sign-in and the picker or
 * camera hook are set before the page renders.
 */
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;
using SixLabors.ImageSharp;
using PhotoTasksPage = Drarotor.RetailService.Mobile.Components.Pages.StoreTaskForPhotos.Index;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Job 36: photo tasks of the store (catalogue photos, photos a client or a catalogue manager asked for).
/// </summary>
public class PhotoTaskJobsTests : AppTestContext
{
    /// <summary>
    /// Selector of the open bottom sheet; prefixing it keeps queries on the sheet's own buttons,
    /// radios and text area rather than same-text elements on the page behind it.
    /// </summary>
    const string Sheet = ".dialog_overlay_show";

    [Fact]
    public async Task Job36_PhotoTasks_CatalogPhotoUploadRotateConfirm()
    {
        await SignInAsync();
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true).SetResult(TestFiles.Photo("ring.png"));
        var page = Render<PhotoTasksPage>();
        // Five task cards are expected at first; each finished task drops one card, so later
        // counts go down by one per task.
        page.Until(() => Assert.Equal(5, page.FindAll("div.content_body.separate_bottom_light").Count));
        Assert.Contains("Отклонено", _card(page, "2000001012352").TextContent);
        Assert.Contains("Уже загружено на сайт", _card(page, "2000001078907").TextContent);

        // The image icon's parent is the tap target; the tap calls WebPlatform.pickFile, which the
        // setup above answers with ring.png.
        page.Do(() => _card(page, "2000001012345").QuerySelector(".la-image").ParentElement.Click());
        // An enabled active button on the card shows the upload has finished and the task now has
        // a preview.
        page.Until(() => Assert.NotNull(_card(page, "2000001012345").QuerySelector("button.button_active:not([disabled])")));
        var task = ServerState.StoreTaskForPhotos.Single(t => t.MaterialId == 1001);
        Assert.True(task.IsPreview);
        Assert.StartsWith("data:image/jpeg;base64,", _card(page, "2000001012345").QuerySelector("img").GetAttribute("src"));

        // The record is taken before the turn and its Bytes are read again on each try, so the
        // check passes only if the server rewrites this same record. A quarter turn swaps width
        // and height, giving 6×8.
        var preview = ServerState.StoreTaskForPhotoFiles.Single(f => f.Id == 901);
        page.Do(() => _card(page, "2000001045671").QuerySelectorAll("button").Single(b => b.TextContent.Contains("вправо")).Click());
        page.Until(() => Assert.Equal((6, 8), _size(preview.Bytes)));

        page.Do(() => _card(page, "2000001012345").QuerySelector("button.button_active").Click());
        page.Until(() => Assert.Equal(4, page.FindAll("div.content_body.separate_bottom_light").Count));
        Assert.True(task.Done && task.HasCatalogPhoto);
    }

    [Fact]
    public async Task Job36_PhotoTasks_ClientAndManagerTasks()
    {
        await SignInAsync();
        // Each capture is answered at once with lock.png.
        NotifierService.CapturePhotoShowed += (_, onPhoto) => onPhoto(TestFiles.Photo("lock.png"));
        var page = Render<PhotoTasksPage>();
        var client = ServerState.StoreTaskForPhotos.Single(t => t.ClientPhotoTaskId == 4001);
        var manager = ServerState.StoreTaskForPhotos.Single(t => t.ManagerTaskId == 4101);

        page.Until(() => _card(page, "2000001078907").QuerySelector(".la-camera").ParentElement.Click());
        // Two bin icons mean the new capture sits beside the image the task already had.
        page.Until(() => Assert.Equal(2, _card(page, "2000001078907").QuerySelectorAll(".la-trash").Length));
        Assert.Equal(2, client.ClientPhotoTaskImages.Count);
        page.Do(() => _card(page, "2000001078907").QuerySelector(".la-trash").ParentElement.Click());
        page.Until(() => Assert.Single(_card(page, "2000001078907").QuerySelectorAll(".la-trash")));
        // The image left is the newest stored file, so the first bin removed the older image, not
        // the fresh capture.
        Assert.Equal(client.ClientPhotoTaskImages[0].FileId, ServerState.Files.Last().Id);

        page.Tap("button:contains('Отказаться')");
        var reject = Sheet + " button:contains('Отказаться от задания')";
        Assert.True(page.Get(reject).HasAttribute("disabled"));
        // Picking the fourth reason alone leaves the reject button disabled; it also needs the
        // text typed next.
        page.Do(() => page.FindAll(Sheet + " input[type=radio]")[3].Change(true));
        page.Until(() => Assert.True(page.Find(reject).HasAttribute("disabled")));
        page.Get(Sheet + " textarea").Input("Клиент отменил заказ");
        page.Tap(reject + ":not([disabled])");
        page.Until(() => Assert.Equal(4, page.FindAll("div.content_body.separate_bottom_light").Count));
        Assert.Equal((true, RejectReasonTypeEnum.AnotherReason, "Клиент отменил заказ"), (client.Done, client.ClientPhotoTaskRejectReasonType, client.ClientPhotoTaskRejectReason));

        // The thumbnail of the manager task's photo opens it in the sheet, where it can be turned.
        page.Do(() => _card(page, "4600000305552").QuerySelector(".touch:has(img)").Click());
        page.Tap(Sheet + " button:contains('вправо')");
        var photo = ServerState.StoreTaskForPhotoFiles.Single(f => f.Id == 905);
        page.Until(() => Assert.Equal((6, 8), _size(photo.Bytes)));
        page.Tap(Sheet + " small:contains('Скрыть')");
        page.Tap("button:contains('Отправить фото')");
        page.Until(() => Assert.Equal(3, page.FindAll("div.content_body.separate_bottom_light").Count));
        Assert.True(manager.Done);
    }

    /// <summary>
    /// Single throws when no card, or more than one card, contains the barcode.
    /// </summary>
    static AngleSharp.Dom.IElement _card(IRenderedComponent<PhotoTasksPage> page, string barcode) =>
        page.FindAll("div.content_body.separate_bottom_light").Single(c => c.TextContent.Contains(barcode));

    static (int, int) _size(byte[] image)
    {
        // Identify reads the size from the image header without decoding the pixels.
        var info = Image.Identify(image);
        return (info.Width, info.Height);
    }
}

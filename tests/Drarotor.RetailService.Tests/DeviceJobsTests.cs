/*
 * Drives the device-facing parts of the mobile app through bUnit: barcode scanning on the product
 * search page, taking or picking photos on the store photo report form, and opening an external
 * page from the accounts page. Each test signs in first and then renders the page, in two tests
 * next to the shared overlay component the page opens, so the test can click buttons inside that
 * overlay. Browser calls are answered by bUnit JSInterop setups. Outcomes are checked in the
 * markup, in StateManager flags and in ServerState.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using ZXing;
using ZXing.Common;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using AccountsInfoPage = Drarotor.RetailService.Mobile.Components.Pages.AccountsInfo.Index;
using MaterialSearchPage = Drarotor.RetailService.Mobile.Components.Pages.MaterialSearch.Index;
using StorePhotoReportCreate = Drarotor.RetailService.Mobile.Components.Pages.StorePhotoReports.Components.StorePhotoReportCreate;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// The device's parts as the browser host gives them: the in-page scanner and camera, the file
/// picker and external links. Each is driven from a page that uses it.
/// </summary>
public class DeviceJobsTests : AppTestContext
{
    [Fact]
    public async Task Job08_ScanABarcode()
    {
        await SignInAsync();
        // The search page and the BarcodeReader overlay are rendered together in one fragment, so
        // the overlay opened by the page's scan button is in the same markup the test searches;
        // DecodeAllFormats is set to true on the reader.
        var view = Render(b =>
        {
            b.OpenComponent<MaterialSearchPage>(0);
            b.CloseComponent();
            b.OpenComponent<BarcodeReader>(1);
            b.AddAttribute(2, nameof(BarcodeReader.DecodeAllFormats), true);
            b.CloseComponent();
        });

        // Closed without a code: the page gets null and looks nothing up.
        view.Find("button[title='Сканировать ШК']").Click();
        view.Until(() => Assert.True(StateManager.BarcodeShowed));
        view.Find(".camera_overlay button:contains('Закрыть')").Click();
        view.Until(() => Assert.False(StateManager.BarcodeShowed));
        // Closing the overlay without a code must not bring up the product that the later scan
        // finds.
        Assert.DoesNotContain("Кольцо золотое", view.Markup);

        // A camera frame showing the product's EAN-13 code.
        var pixels = new BarcodeWriterPixelData
        {
            Format = BarcodeFormat.EAN_13,
            Options = new EncodingOptions { Width = 400, Height = 150 }
        }.Write("2000001012345");
        // The frame is set up only after the close-without-code check, so only the second scan
        // gets it; every getCameraFrame call returns the same 400×150 EAN-13 image.
        JSInterop.Setup<CameraFrame>("BlazorExtension.getCameraFrame", _ => true)
            .SetResult(new CameraFrame { Width = pixels.Width, Height = pixels.Height, Data = pixels.Pixels });
        view.Find("button[title='Сканировать ШК']").Click();

        // The decoded code makes the page show the product, and the overlay must close by itself:
        // the flag is false and no shown overlay is left.
        view.Until(() => Assert.Contains("Кольцо золотое 585 с фианитом", view.Markup));
        Assert.False(StateManager.BarcodeShowed);
        Assert.Empty(view.FindAll(".camera_overlay.dialog_overlay_show"));
    }

    [Fact]
    public async Task Job09_TakeOrPickAPhoto()
    {
        await SignInAsync();
        // The camera image and the picked image are made with different arguments, so the order
        // check below can tell them apart.
        var shot = TestFiles.Png(2, 2);
        var picked = TestFiles.Png(3, 3);
        JSInterop.Setup<byte[]>("BlazorExtension.capturePhoto", _ => true).SetResult(shot);
        // The picker setup is kept in a variable so its invocations can be read at the end, where
        // the first argument must be the image accept filter.
        var picker = JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true);
        picker.SetResult(new FileItem { Name = "shelf.png", ContentType = "image/png", Data = picked });
        var view = Render(b =>
        {
            b.OpenComponent<StorePhotoReportCreate>(0);
            b.CloseComponent();
            b.OpenComponent<CapturePhoto>(1);
            b.CloseComponent();
        });

        // The camera closed without a shot adds nothing.
        view.Find(":has(> i.la-camera)").Click();
        view.Until(() => Assert.True(StateManager.CapturePhotoShowed));
        view.Find(".camera_overlay button:contains('Закрыть')").Click();
        view.Until(() => Assert.False(StateManager.CapturePhotoShowed));
        Assert.Empty(view.FindAll("img.photoreport_card_image"));

        // Opening the camera and pressing the shoot button comes first, then the gallery pick, so
        // the camera image is expected first and the picked image second.
        view.Find(":has(> i.la-camera)").Click();
        view.Get(".camera_overlay button:contains('Снять')").Click();
        view.Find(":has(> i.la-image)").Click();

        view.Until(() => Assert.Equal(2, view.FindAll("img.photoreport_card_image").Count));
        // Each image's src is a data URL; the text after the comma is the Base64 payload, compared
        // in order with the shot and the picked bytes.
        Assert.Equal(
            [Convert.ToBase64String(shot), Convert.ToBase64String(picked)],
            view.FindAll("img.photoreport_card_image").Select(i => i.GetAttribute("src").Split(',')[1]));
        Assert.Single(view.FindAll(".inside_image_container_bottom"));
        Assert.Equal("image/*", picker.Invocations.Single().Arguments[0]);
        Assert.False(StateManager.CapturePhotoShowed);
    }

    [Fact]
    public async Task Job10_OpenTheExternalPage()
    {
        await SignInByPhoneAsync("9167654321", "00054321");
        var links = Services.GetRequiredService<IPlatformExternalLinksService>();
        ExternalLink opened = null;
        var closed = false;
        // The handlers record what the links service raises, so the test can read the URL the page
        // opened and see that CloseView raises OnCloseView.
        links.OnOpenUrl += (_, link) => opened = link;
        links.OnCloseView += (_, _) => closed = true;
        var page = Render<AccountsInfoPage>();

        // Reset flow: open the dialog, type the login, continue, then confirm the reset.
        page.Find("button:contains('Сбросить пароль')").Click();
        page.Get(".dialog_overlay_show input").Input("s.petrov");
        page.Find(".dialog_overlay_show button:contains('Продолжить')").Click();
        page.Get(".dialog_overlay_show button:contains('Сбросить')").Click();

        page.Until(() => Assert.NotNull(opened));
        // The opened URL must lie under the multifactor path of the API base address, and the
        // server must hold exactly one reset, for the typed login.
        Assert.StartsWith(ApiBaseAddress + "multifactor/", opened.Url);
        Assert.Equal("s.petrov", Assert.Single(ServerState.PasswordResets).Value);
        // The page must also have called the browser's open with the same URL and the _blank
        // target.
        var tab = JSInterop.VerifyInvoke("open");
        Assert.Equal([opened.Url, "_blank"], tab.Arguments);
        page.Until(() => Assert.Empty(page.FindAll(".dialog_overlay_show")));

        // CloseView is called on the service directly, not through the page.
        links.CloseView();
        Assert.True(closed);
    }
}

/*
 * Pairs the page with a desktop session by scanning the session's QR code, then sends scanned text
 * and a gallery photo to that session. Scan results are fed through Scanner after the page's scan
 * button is pressed. What arrived is checked in ServerState.Sessions.
 */
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using InputHelperPage = Drarotor.RetailService.Mobile.Components.Pages.InputHelper.Index;

namespace Drarotor.RetailService.Tests;

public class InputHelperJobsTests : NetworkTestContext
{
    [Fact]
    public async Task Job12_SendScannedTextOrPhotoToDesktopSession()
    {
        await SignInAsync();
        CatchScannerAndCamera();
        var photo = new FileItem { Name = "photo.png", ContentType = "image/png", Data = TestFiles.Png() };
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true).SetResult(photo);
        var page = Render<InputHelperPage>();

        // A QR that is not a GUID leaves the scan prompt, and nothing is sent.
        await page.ClickAsync("button:contains('Сканировать')");
        // A code that is not a GUID is refused: the prompt stays and no session is created.
        await page.InvokeAsync(() => Scanner("not-a-session"));
        Assert.Contains("Для начала работы Вам необходимо отсканировать QR-code", page.Markup);
        Assert.Empty(ServerState.Sessions);

        var session = Guid.NewGuid();
        await page.ClickAsync("button:contains('Сканировать')");
        await page.InvokeAsync(() => Scanner(session.ToString()));
        // The page shows the last five characters of the session GUID, which [^5..] takes from its
        // string form.
        Assert.Contains("Код сессии: " + session.ToString()[^5..], page.Markup);

        await page.ClickAsync("button:has(.la-barcode)");
        await page.InvokeAsync(() => Scanner("4607001234567"));
        Assert.Contains("4607001234567", page.Find("h5:contains('Отправлено:')").ParentElement.ParentElement.TextContent);
        Assert.Equal("4607001234567", ServerState.Sessions[session].Text);

        // The picker returns the photo set up above, whose bytes must reach the session unchanged
        // and also appear as a data image.
        await page.ClickAsync("button:has(.la-image)");
        Assert.Equal(photo.Data, ServerState.Sessions[session].Image);
        Assert.NotEmpty(page.FindAll("img[src^='data:image']"));
    }
}

using Bunit;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Drarotor.RetailService.Common.Domain.Files;
using InputHelperPage = Drarotor.RetailService.Mobile.Components.Pages.InputHelper.Index;

namespace Drarotor.RetailService.Tests;

public class InputHelperJobsTests : AppTestContext
{
    [Fact]
    public async Task Job12_SendScannedTextOrPhotoToDesktopSession()
    {
        await SignInAsync();
        Func<string, Task> scan = null;
        NotifierService.BarcodeScanerShowed += (_, callback) => scan = callback;
        var photo = new FileItem { Name = "photo.png", ContentType = "image/png", Data = T2Files.Png() };
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", _ => true).SetResult(photo);
        var page = Render<InputHelperPage>();

        // A QR that is not a GUID leaves the scan prompt.
        page.Find("button:contains('Сканировать')").Click();
        await page.InvokeAsync(() => scan("not-a-session"));
        Assert.Contains("Для начала работы Вам необходимо отсканировать QR-code", page.Markup);
        Assert.Empty(ServerState.Sessions);

        var session = Guid.NewGuid();
        page.Find("button:contains('Сканировать')").Click();
        await page.InvokeAsync(() => scan(session.ToString()));
        page.WaitForAssertion(() => Assert.Contains("Код сессии: " + session.ToString()[^5..], page.Markup));

        page.Find("button:has(.la-barcode)").Click();
        await page.InvokeAsync(() => scan("4607001234567"));
        page.WaitForAssertion(() => Assert.Contains("4607001234567", page.Find("h5:contains('Отправлено:')").ParentElement.ParentElement.TextContent));
        Assert.Equal("4607001234567", ServerState.Sessions[session].Text);

        page.Find("button:has(.la-image)").Click();
        page.WaitForAssertion(() => Assert.Equal(photo.Data, ServerState.Sessions[session].Image), TimeSpan.FromSeconds(10));
        Assert.NotEmpty(page.FindAll("img[src^='data:image']"));
    }
}

/// <summary>
/// A small valid picture for the photo and file jobs.
/// </summary>
internal static class T2Files
{
    public static byte[] Png(int width = 4, int height = 3)
    {
        using var image = new Image<Rgba32>(width, height);
        using var stream = new MemoryStream();
        image.SaveAsPng(stream);
        return stream.ToArray();
    }
}

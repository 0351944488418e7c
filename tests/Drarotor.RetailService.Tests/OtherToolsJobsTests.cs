/*
 * Covers the tools of the other-tools panel and the supplier-weight page: checking a vaccination
 * certificate, generating a QR code, writing to management, looking up and assigning UINs, and
 * saving a supplier weight. _open signs in, sets the test up to feed scans and camera shots
 * through Scanner and Camera, then renders the page. Results are checked in the markup and in
 * ServerState. _read turns the generated SVG back into pixels and decodes it with ZXing, so the QR
 * test checks the encoded text rather than the markup.
 */
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Domain.ContactToManager;
using ContactToManagerPage = Drarotor.RetailService.Mobile.Components.Pages.ContactToManager.Index;
using MaterialSearchPage = Drarotor.RetailService.Mobile.Components.Pages.MaterialSearch.Index;
using MaterialUinAssignPage = Drarotor.RetailService.Mobile.Components.Pages.MaterialUinAssign.Index;
using ProviderWeightAssignPage = Drarotor.RetailService.Mobile.Components.Pages.ProviderWeightAssign.Index;
using QrGeneratorPage = Drarotor.RetailService.Mobile.Components.Pages.QrGenerator.Index;
using VaccinationCheckerPage = Drarotor.RetailService.Mobile.Components.Pages.VaccinationChecker.Index;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Jobs 42-46 of the "Прочие" panel, and the supplier-weight page of the work tab.
/// </summary>
public class OtherToolsJobsTests : AppTestContext
{
    async Task<IRenderedComponent<T>> _open<T>() where T : Microsoft.AspNetCore.Components.IComponent
    {
        await SignInAsync();
        CatchScannerAndCamera();
        return Render<T>();
    }

    [Fact]
    public async Task Job42_CheckVaccinationCertificate()
    {
        var page = await _open<VaccinationCheckerPage>();

        // A cancelled (empty) scan asks nothing and stays on the prompt.
        page.Find("button:contains('Сканировать')").Click();
        // An empty scan result stands for a cancelled scan.
        await page.InvokeAsync(() => Scanner(""));
        Assert.Contains("просканируйте камерой qr-код", page.Markup);

        page.Find("button:contains('Сканировать')").Click();
        // A certificate link with a query string is accepted, and the holder's name is shown
        // masked.
        await page.InvokeAsync(() => Scanner("https://www.gosuslugi.ru/covid-cert/verify/9780000012345678?lang=ru"));
        await page.UntilAsync(() => Assert.Contains("Сертификат действителен", page.Markup));
        Assert.Contains("И******** А*** С*********", page.Markup);

        page.Find("button:contains('Сканировать ещё')").Click();
        await page.InvokeAsync(() => Scanner("https://www.gosuslugi.ru/covid-cert/verify/9780000087654321"));
        await page.UntilAsync(() => Assert.Contains("Сертификат недействителен", page.Markup));
    }

    /// <summary>
    /// Reads the code drawn by the page's SVG (black rects on a 250×250 white field).
    /// </summary>
    static string _read(string svg)
    {
        // Starts from a 250×250 all-white Gray8 buffer, one byte per pixel, stored row by row.
        var pixels = Enumerable.Repeat((byte)255, 250 * 250).ToArray();
        // The pattern needs x, y, width and height to appear next to each other and in that order
        // in each rect tag.
        foreach (System.Text.RegularExpressions.Match r in System.Text.RegularExpressions.Regex.Matches(svg, @"<rect x=""(\d+)"" y=""(\d+)"" width=""(\d+)"" height=""(\d+)"""))
        {
            var (x, y, w, h) = (int.Parse(r.Groups[1].Value), int.Parse(r.Groups[2].Value), int.Parse(r.Groups[3].Value), int.Parse(r.Groups[4].Value));
            // Each row of the rect is blackened from index i*250+x for w bytes; for example, a
            // rect at x=10, y=20, w=5 fills indexes 5010 to 5014.
            for (var i = y; i < y + h; i++)
                Array.Fill(pixels, (byte)0, i * 250 + x, w);
        }
        // ZXing returns null when it finds no code, so ?.Text gives null and the equality checks
        // fail.
        return new ZXing.BarcodeReaderGeneric().Decode(new ZXing.RGBLuminanceSource(pixels, 250, 250, ZXing.RGBLuminanceSource.BitmapFormat.Gray8))?.Text;
    }

    [Fact]
    public async Task Job43_GenerateBarcodeFromText()
    {
        var page = await _open<QrGeneratorPage>();
        // On first render the page encodes its default text.
        Assert.Equal("текст для QRCode", _read(page.Find("svg").OuterHtml));

        page.Find("input").Input("SR-1003");
        Assert.Equal("SR-1003", _read(page.Find("svg").OuterHtml));

        // Empty text keeps the last image.
        page.Find("input").Input("");
        Assert.Equal("SR-1003", _read(page.Find("svg").OuterHtml));
    }

    [Fact]
    public async Task Job44_WriteToCompanyManagement()
    {
        var page = await _open<ContactToManagerPage>();
        // Send stays disabled until a message is typed.
        Assert.True(page.Find("button:contains('Связаться с руководителем')").HasAttribute("disabled"));

        page.Find("textarea").Input("Не работает кондиционер в торговом зале");
        // Three photos are added through the camera, after which the add button disappears;
        // deleting the third leaves two, and the server must receive exactly two.
        for (var i = 0; i < 3; i++)
        {
            page.Find("button:contains('добавить фото')").Click();
            await page.InvokeAsync(() => Camera(new FileItem { Name = "p.png", ContentType = "image/png", Data = TestFiles.Png(1, 1) }));
        }
        // Three photos at most; one is taken away again.
        Assert.Empty(page.FindAll("button:contains('добавить фото')"));
        page.FindAll("button:contains('удалить')")[2].Click();

        // Sending needs a confirmation step before the message goes out.
        page.Find("button:contains('Связаться с руководителем')").Click();
        Assert.Contains("Подтвердите отправку сообщения!", page.Markup);
        page.Find("button:contains('Отправить')").Click();
        await page.UntilAsync(() => Assert.Contains("Сообщение успешно отправлено!", page.Markup));

        var sent = Assert.IsType<ContactToManagerCommand>(Assert.Single(ServerState.Inbox));
        Assert.Equal(("Не работает кондиционер в торговом зале", 2), (sent.Message, sent.Images.Count));
        // After sending, the textarea is empty (a missing value counts as empty) and the photo
        // thumbnails are gone.
        Assert.Empty(page.Find("textarea").GetAttribute("value") ?? "");
        Assert.Empty(page.FindAll("img[style='height:92px;']"));
    }

    [Fact]
    public async Task Job45_LookUpProductByBarcodeOrUin()
    {
        var page = await _open<MaterialSearchPage>();

        // Blank text asks nothing.
        page.Find("input").Change("   ");
        Assert.Contains("Нет изделий", page.Markup);

        // Surrounding spaces are trimmed, and the input is left holding the bare code.
        page.Find("input").Change(" 2000001012345 ");
        await page.UntilAsync(() => Assert.Contains("Кольцо золотое 585 с фианитом", page.Markup));
        Assert.Equal("2000001012345", page.Find("input").GetAttribute("value"));
        Assert.Contains("КЛ-125", page.Markup);

        page.Find("button[title='Сканировать ШК']").Click();
        // A scanned UIN finds a different product through the same lookup.
        await page.InvokeAsync(() => Scanner("2101000456000004"));
        await page.UntilAsync(() => Assert.Contains("Серьги серебряные 925 с топазом", page.Markup));
    }

    [Fact]
    public async Task Job46_AssignUinToProductByWeight()
    {
        var page = await _open<MaterialUinAssignPage>();
        // The count is taken first so the test can check that exactly one UIN is added.
        var uins = ServerState.Uins.Count;
        page.Find("input[placeholder='Строка поиска']").Change(" ");
        Assert.Contains("Нет изделий", page.Markup);

        page.Find("input[placeholder='Строка поиска']").Change("2000001012345");
        await page.UntilAsync(() => Assert.Contains("Введите вес изделия", page.Markup));
        Assert.True(page.Find("button:has(i.la-check)").HasAttribute("disabled"));

        // 3.5 g against 2.35 g: the server asks to confirm; "Изменить" returns to the weight.
        page.Find("input[type=number]").Input("3.5");
        page.Find("input[type=number]").KeyUp();
        page.Find("button:has(i.la-check)").Click();
        await page.UntilAsync(() => Assert.Contains("Отправить вес?", page.Markup));
        // Choosing change returns to the weight; the check button then asks again, and sending
        // saves.
        page.Find("button:contains('Изменить')").Click();
        page.Find("button:has(i.la-check)").Click();
        await page.UntilAsync(() => Assert.Contains("Отправить вес?", page.Markup));
        page.Find("button:contains('Отправить')").Click();

        await page.UntilAsync(() => Assert.Contains("УИН: </strong>", page.Markup));
        var uin = ServerState.Uins.Last();
        // Exactly one UIN is added, for SAP code 1000123 at store 4101, and the page shows it.
        Assert.Equal((uins + 1, "1000123", "4101"), (ServerState.Uins.Count, uin.SapCode, uin.StoreConsCode));
        Assert.Contains(uin.Uin, page.Markup);
    }

    [Fact]
    public async Task AssignSupplierWeight()
    {
        var page = await _open<ProviderWeightAssignPage>();
        // The page has loaded once the "/ 4" total of its counter shows.
        await page.UntilAsync(() => Assert.Contains("/ 4", page.Markup));
        var piece = ServerState.Uins.First(u => u.Uin == "2101000123000001");

        page.Find("button:contains('Сканировать УИН')").Click();
        await page.InvokeAsync(() => Scanner(piece.Uin));
        await page.UntilAsync(() => Assert.Contains("Отсканируйте код товара", page.Markup));

        // The product's own barcode is refused on the device.
        page.Find("button:contains('ШК производителя')").Click();
        await page.InvokeAsync(() => Scanner("2000001012345"));
        Assert.Contains("Просканирован неверный ШК!", page.Markup);

        page.Find("button:contains('ШК производителя')").Click();
        // A different barcode is accepted; save then stays disabled until a weight is typed.
        await page.InvokeAsync(() => Scanner("4607001234567"));
        Assert.True(page.Find("button:contains('Сохранить')").HasAttribute("disabled"));
        page.Find("input[type=number]").Input("3.5");
        page.Find("button:contains('Сохранить')").Click();
        // The first save with this weight only warns and stores nothing; pressing save again
        // stores the weight and the barcode.
        await page.UntilAsync(() => Assert.Contains("Отличие от среднего веса более чем на", page.Markup));
        Assert.Null(piece.ProviderWeight);

        page.Find("button:contains('Сохранить')").Click();
        await page.UntilAsync(() => Assert.Contains("Успешно! Для данного товара сохранён вес.", page.Markup));
        Assert.Equal((3.5m, "4607001234567"), (piece.ProviderWeight, piece.ProviderBarCode));
        Assert.Contains("/ 4", page.Markup);
        // The counter now reads 1 of 4.
        Assert.Matches(@">1</span>\s*<small class=""text_description"">/ 4", page.Markup);
    }
}

/*
 * Exercises the RTOM sale check page against ServerState: client search and registration, product
 * search and basket, the e-mail gift, reserving an order and SBP payment. RequestLog records
 * server request paths, so some steps can prove a call was or was not made. The scanner handler
 * reads the _scan field when a scan happens, so a test sets _scan just before each scan tap.
 * _selectClient and _addToBasket build the common start of most tests. _tab, _total, _field and
 * _type find tabs, totals and titled form fields by their visible text.
 */
using System.Globalization;
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using RtomPage = Drarotor.RetailService.Mobile.Components.Pages.Rtom.Index;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Jobs 25-30: the RTOM sale check (client, product, basket, e-mail gift, reserve, SBP payment).
/// </summary>
public class RtomJobsTests : AppTestContext
{
    /// <summary>
    /// Barcode returned by the scanner handler; it is read at scan time, so one test can change it
    /// between scans.
    /// </summary>
    string _scan;

    [Fact]
    public async Task Job25_FindLoyaltyClient()
    {
        await SignInAsync();
        // Records the paths the server receives, for checks on which calls were made.
        var requests = new RequestLog(Server.Services);
        var page = Render<RtomPage>();
        page.Tap("button:contains('Добавьте клиента')");

        // Five digits fail the page's format check, and no client lookup is sent.
        page.Get("input[type=number]").Change("12345");
        page.Until(() => Assert.Contains("Введенный номер телефона имеет неверный формат!", page.Markup));
        Assert.DoesNotContain(requests.Paths, p => p.Contains("/Rtom/GetClient"));

        page.Get("input[type=number]").Change("9000000000");
        // An unknown ten-digit number offers registration instead of a client.
        page.Get("button:contains('Регистрация нового клиента')");
        Assert.Contains("Клиент не найден!", page.Markup);

        // An eleven-digit number with a leading 8 is accepted; the local history keeps the ten
        // digits after it.
        page.Get("input[type=number]").Change("89031234567");
        page.Until(() => Assert.Contains("Кузнецова Мария Ивановна", page.Markup));
        Assert.Contains("Золотая 10%", page.Markup);
        Assert.Contains("9031234567", LocalStorage["ClientHistory"]);
        Assert.Contains("/api/Rtom/GetClientInfo", requests.Paths);

        page.Tap("button:contains('Сменить')");
        page.Tap(".rtom_history .touch");
        // Picking the history entry selects the client again; the header shows the phone with +7
        // and the name as surname and initials.
        page.Until(() => Assert.Contains("+79031234567", page.Find("div.justify_content_between").TextContent));
        Assert.Contains("Кузнецова М. И.", page.Find("div.justify_content_between").TextContent);
    }

    [Fact]
    public async Task Job26_RegisterThenEditClient()
    {
        await SignInAsync();
        var page = Render<RtomPage>();
        page.Tap("button:contains('Добавьте клиента')");
        page.Get("input[type=number]").Change("9000000000");
        page.Tap("button:contains('Регистрация нового клиента')");

        // The city field is already filled before anything is typed.
        page.Until(() => Assert.Equal("Москва", _field(page, "Город").GetAttribute("value")));
        Assert.Contains("Регистрация клиента", page.Markup);
        // Six digits keep the send-code button disabled, and no code is issued.
        _type(page, "Телефон", "900123");
        page.Until(() => Assert.True(page.Find("button:contains('Отправить код')").HasAttribute("disabled")));
        Assert.Empty(ServerState.Codes);
        _type(page, "Телефон", "9001234567");
        page.Tap("button:contains('Отправить код'):not([disabled])");
        page.Until(() => _field(page, "Проверочный код"));
        // The code is read from the codes the server issued for this phone.
        _type(page, "Проверочный код", ServerState.Codes.Single(c => c.Phone == "9001234567").Code);
        // The form's confirm button stays disabled until the phone is confirmed; the other confirm
        // button, without fit_width, checks the code.
        Assert.True(page.Find("button.fit_width:contains('Подтвердить')").HasAttribute("disabled"));
        page.Tap("button.form_control:not(.fit_width):contains('Подтвердить'):not([disabled])");
        page.Until(() => Assert.Contains("(подтверждён)", page.Markup));

        _type(page, "Имя", "Ольга");
        _type(page, "Фамилия", "Петрова");
        page.Tap("div.col_6 div:contains('Женский')");
        // The third select is the birth year; with only the year chosen, the stored birth date is
        // 01.01.1990.
        page.Do(() => page.FindAll("select")[2].Change("1990"));
        page.Tap("button.fit_width:contains('Подтвердить'):not([disabled])");

        page.Until(() => Assert.Contains("Петрова Ольга", page.Markup));
        var client = ServerState.RtomClients.Single(c => c.MobilePhone == "9001234567");
        Assert.Equal(("Ольга", "Женский", "01.01.1990", "Москва"), (client.FirstName, client.Gender, client.BirthDate, client.CityName));

        // The employee's phone reads dates the Russian way, as the client's birth date comes.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("ru-RU");
        page.Tap("button:contains('Изменить')");
        page.Until(() => Assert.Contains("Редактирование клиента", page.Markup));
        _type(page, "Отчество", "Игоревна");
        page.Tap("button.fit_width:contains('Подтвердить')");
        page.Until(() => Assert.Contains("Петрова Ольга Игоревна", page.Markup));
        // The edit keeps the birth date as it was while the Russian culture is in force.
        Assert.Equal(("Игоревна", "01.01.1990"), (client.MiddleName, client.BirthDate));

        page.Tap("button:contains('Очистить')");
        page.Tap("button:contains('Добавьте клиента')");
        // A fresh search after clearing finds the edited record, middle name included.
        page.Get("input[type=number]").Change("89001234567");
        page.Until(() => Assert.Contains("Петрова Ольга Игоревна", page.Markup));
    }

    [Fact]
    public async Task Job27_FindProductManageBasketOffersOtherStores()
    {
        await SignInAsync();
        // The size-18 ring is sold out here; one is left in another store.
        ServerState.RtomProducts.Single(p => p.SapCode == "1000124").Stock = new() { ["4102"] = 1 };
        var requests = new RequestLog(Server.Services);
        var page = _selectClient("9031234567");
        // Set after _selectClient; the handler reads it only when a scan button is tapped.
        _scan = "2000001012345";

        _tab(page, "Товар");
        page.Tap("button:contains('Отсканируйте код товара')");
        // Typing 100 and then 1000 must produce exactly one SearchProducts request and four result
        // rows.
        page.Get("input[type=number]").Change("100");
        page.Get("input[type=number]").Change("1000");
        page.Until(() => Assert.Equal(4, page.FindAll(".dialog_overlay_show .touch.separate_bottom_light").Count));
        Assert.Single(requests.Paths, "/api/Rtom/SearchProducts");

        page.Tap(".dialog_overlay_show button.button_active");
        page.Tap("button:contains('Получить предложения')");
        page.Until(() => Assert.Contains("Летняя скидка: 10% на серебро (промокод SUMMER10)", page.Markup));
        Assert.DoesNotContain("Нет персональных предложений", page.Markup);
        // The discounted price stands right after the struck-out one.
        Assert.Contains("17,991.00 руб.", page.Find("s + span.text_success").TextContent);

        page.Tap("button:contains('В корзину')");
        page.Until(() => Assert.Contains("В корзине: 1 шт.", page.Markup));
        page.Tap("button:contains('+')");
        page.Until(() => Assert.Contains("В корзине: 2 шт.", page.Markup));
        // The plus button turns disabled once two pieces are in the basket.
        page.Until(() => Assert.True(page.Find("button:contains('+')").HasAttribute("disabled")));

        // Size 18 is the product whose stock was moved to store 4102; its other-store list shows
        // that store's address.
        page.Tap("button:contains('18')");
        page.Tap("button:contains('В других магазинах')");
        page.Until(() => Assert.Contains("г. Москва, Ленинский пр-т, д. 45", page.Find(".dialog_overlay_show").TextContent));
        Assert.Contains("Недоступен для продажи!", page.Markup);

        _tab(page, "Корзина (2)");
        // Two pieces at 17,991.00 give 35,982.00; one minus leaves 17,991.00.
        page.Until(() => Assert.Equal("Итого: 35,982.00 руб.", _total(page)));
        page.Tap("button:contains('-')");
        page.Until(() => Assert.Equal("Итого: 17,991.00 руб.", _total(page)));
    }

    [Fact]
    public async Task Job28_AttachClientEmailForGift()
    {
        await SignInAsync();
        var page = _selectClient("9057654321");
        var client = ServerState.RtomClients.Single(c => c.ClientId == "700100201");
        page.Tap("button:contains('Украшение в подарок за email!')");

        var save = "button:contains('Подтвердить и получить скидку')";
        Assert.True(page.Get(save).HasAttribute("disabled"));
        // An address with no dot in its domain is refused, and the client record keeps no e-mail.
        _type(page, "Email", "volkov@example");
        page.Tap(save + ":not([disabled])");
        page.Until(() => Assert.Contains("Неверный формат email", page.Markup));
        Assert.Null(client.Email);

        _type(page, "Email", "volkov@example.com");
        page.Tap(save);
        page.Until(() => Assert.Contains("успешно привязана к пользователю: Волков Дмитрий Олегович", page.Markup));
        Assert.Equal("volkov@example.com", client.Email);
        page.Tap("button:contains('Далее')");

        _tab(page, "Корзина");
        page.Tap("button:contains('Подвеска «Сердце» в подарок')");
        page.Until(() => Assert.Contains("Подарок за email", page.Markup));
        // The gift pendant alone costs nothing, so the total is 0.00.
        Assert.Equal("Итого: 0.00 руб.", _total(page));
    }

    [Fact]
    public async Task Job29_ReserveOrderForCashier()
    {
        await SignInAsync();
        var page = _selectClient("9031234567");
        _addToBasket(page, "2000001045671");
        _addToBasket(page, "2000001078907");

        _tab(page, "Корзина");
        page.Get("input[type=text]").Change("SUMMER10");
        page.Tap("button:contains('Применить')");
        page.Until(() => Assert.Contains("Летняя скидка: 10% на серебро", page.Markup));
        page.Tap("button:contains('Оформить заказ')");

        page.Until(() => Assert.Contains("Заказ розницы сформирован!", page.Markup));
        // The basket is split into a retail order and a pawnshop order, each with its own reserve.
        Assert.Contains("Заказ ломбарда сформирован!", page.Markup);
        Assert.Contains("20,601.00 руб.", page.Find(".badge").TextContent);
        var reserves = ServerState.RtomReserves.Where(r => r.ReserveId.StartsWith("DP")).ToList();
        // The badge total is the sum of the two reserves: 3,591 + 17,010 = 20,601. The reserves
        // are taken in ServerState's list order.
        Assert.Equal((3591m, 17010m), (reserves[0].Sum, reserves[1].Sum));
        // TrimStart drops every leading D and P, so the page shows the reserve number without its
        // prefix.
        Assert.Contains(reserves[0].ReserveId.TrimStart('D', 'P'), page.Markup);
        // Reserving lowers this product's stock in store 4101 to one.
        Assert.Equal(1, ServerState.RtomProducts.Single(p => p.SapCode == "1000456").Stock["4101"]);

        page.Tap("h5:contains('Код кассира')");
        page.Until(() => Assert.Contains(page.FindAll("span"), e => e.TextContent == "1234"));
        Assert.NotNull(page.Find("button:contains('Оплатить СБП')"));
        page.Tap("button:contains('Закрыть')");
        // Closing the order screen leaves the basket empty.
        page.Until(() => Assert.Contains("Корзина (0)", page.Markup));
    }

    [Fact]
    public async Task Job30_TakePaymentBySbpQrCode()
    {
        // The shell is opened here instead of _selectClient, so the scan hook is attached by hand
        // below.
        var shell = await OpenWorkAsync("RTOM");
        NotifierService.BarcodeScanerShowed += (_, onScan) => onScan(_scan);
        shell.Tap("button:contains('Добавьте клиента')");
        shell.Get("input[type=number]").Change("9031234567");
        shell.Get("button:contains('Сменить')");
        // Other tabs' pages stay rendered (hidden), with their own dialogs.
        _addToBasket(shell, "2000001045671", Shown);
        _tab(shell, "Корзина");
        shell.Tap("button:contains('Оформить заказ')");
        shell.Tap("button:contains('Оплатить СБП')");

        // The client's e-mail is filled in already.
        shell.Until(() => Assert.Equal("maria.k@example.com", shell.Find(Shown + " input[type=text]").GetAttribute("value")));
        shell.Do(() => shell.Find("input[type=checkbox]").Change(false));
        // Unticking the checkbox disables confirm; ticking it again enables it.
        shell.Until(() => Assert.True(shell.Find("button:contains('Подтвердить')").HasAttribute("disabled")));
        shell.Do(() => shell.Find("input[type=checkbox]").Change(true));
        shell.Tap("button:contains('Подтвердить'):not([disabled])");

        shell.Until(() => Assert.Contains("Перед оплатой чека необходимо сверить УИНы на бирке и в заказе", shell.Markup));
        Assert.True(shell.Find("button:contains('Оплата')").HasAttribute("disabled"));
        // The last two digits are checked when the field loses focus; 99 matches no UIN in the
        // store, 05 does.
        shell.Get("input[placeholder='УИН: 2 посл. цифры']").Change("99");
        shell.Do(() => shell.Find("input[placeholder='УИН: 2 посл. цифры']").Blur());
        shell.Until(() => Assert.Contains("УИН не найден в магазине", shell.Find("div.error").TextContent));
        shell.Do(() => shell.Find("input[placeholder='УИН: 2 посл. цифры']").Change("05"));
        shell.Do(() => shell.Find("input[placeholder='УИН: 2 посл. цифры']").Blur());
        shell.Tap("button:contains('Оплата'):not([disabled])");

        shell.Until(() => Assert.Contains("Дождитесь оплаты клиента!", shell.Markup));
        var reserve = ServerState.RtomReserves.Single(r => r.ReserveId.StartsWith("DP"));
        // The stored UIN ends in the two digits typed.
        Assert.Equal("2101000456000005", reserve.Uins["1000456"]);
        // The payment is found by the reserve id used as its number, and its sum is that reserve's
        // 3,591.
        var payment = ServerState.Payments.Single(p => p.PaymentNum == reserve.ReserveId);
        Assert.Equal(3591m, payment.Sum);
        Assert.StartsWith("data:image/svg+xml;base64,", shell.Find("img[src^='data:image/svg']").GetAttribute("src"));

        // The client's bank: the QR code's link pays; the page sees it on its next check.
        using var bank = new HttpClient();
        (await bank.GetAsync($"{ApiBaseAddress}sbp/{payment.Id}/pay")).EnsureSuccessStatusCode();
        // After the pay link has answered, the success text must be in the visible page and the
        // waiting text gone.
        shell.Until(() => Assert.Contains("Оплата СБП прошла успешно!", shell.Find(Shown).TextContent));
        Assert.DoesNotContain("Дождитесь оплаты клиента!", shell.Markup);
    }

    /// <summary>
    /// Opens RTOM and selects the client found by the phone; the scanner then reads _scan.
    /// </summary>
    IRenderedComponent<RtomPage> _selectClient(string phone)
    {
        // Attached before rendering, so every scan on this page returns the current _scan.
        NotifierService.BarcodeScanerShowed += (_, onScan) => onScan(_scan);
        var page = Render<RtomPage>();
        page.Tap("button:contains('Добавьте клиента')");
        page.Get("input[type=number]").Change(phone);
        // The change button appears only once a client is selected, so finding it marks the lookup
        // as done.
        page.Get("button:contains('Сменить')");
        return page;
    }

    /// <summary>
    /// Scans the product's barcode in the product search (header button) and puts the product into the basket.
    /// </summary>
    void _addToBasket<T>(IRenderedComponent<T> page, string barcode, string scope = "") where T : IComponent
    {
        // Set before the scan tap, because the handler reads it at scan time.
        _scan = barcode;
        page.Tap(".header_button .la-barcode");
        // scope limits the confirm button to one container when several pages' dialogs are in the
        // markup.
        page.Tap(scope + " .dialog_overlay_show button.button_active");
        page.Tap("button:contains('В корзину')");
        page.Get("button:contains('В корзине: 1 шт.')");
    }

    /// <summary>
    /// First throws while no tab has the caption, so the lookup and the click both sit inside
    /// Until.
    /// </summary>
    static void _tab<T>(IRenderedComponent<T> page, string caption) where T : IComponent =>
        page.Until(() => page.FindAll(".tab_selector_item .touch").First(t => t.TextContent.Contains(caption)).Click());

    /// <summary>
    /// Takes the last block with the total and trims it, so it compares directly with text such as
    /// "Итого: 0.00 руб.".
    /// </summary>
    static string _total(IRenderedComponent<RtomPage> page) =>
        page.FindAll("div.align_center").Last(d => d.TextContent.Contains("Итого")).TextContent.Trim();

    /// <summary>
    /// Matches a form block by the start of its span title, so a title with extra words after the
    /// name still matches. Blocks without an input are skipped, and First throws when none is left.
    /// </summary>
    static IElement _field(IRenderedComponent<RtomPage> page, string title) =>
        page.FindAll("div.form_control").Select(d => (title: d.QuerySelector("span")?.TextContent.Trim(), input: d.QuerySelector("input")))
            .First(d => d.title?.StartsWith(title) == true && d.input != null).input;

    static void _type(IRenderedComponent<RtomPage> page, string title, string value)
    {
        // Each step sits inside Until, so a field that appears later is found on a later try; the
        // key-up is sent as its own event after the input.
        page.Until(() => _field(page, title).Input(value));
        page.Until(() => _field(page, title).KeyUp());
    }
}

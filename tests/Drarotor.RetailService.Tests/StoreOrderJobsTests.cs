/*
 * Order lists and the two position editors are driven through the shell or rendered directly with
 * an order id in Param: PositionList for site orders and OzonPositionList for Ozon. Each position
 * is either marked in stock with a validated UIN or cancelled with a reason in a bottom sheet.
 * Saving may then require a safe-packet number before the order is sent. Assertions read the
 * messages shown and the server's StoreOrders, OzonOrders and Uins. RequestLog records API paths,
 * so a test can prove when a request was or was not made.
 */
using Bunit;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Components.Pages.StoreOrders;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Jobs 31-35: internet orders of the store (site/showcase and Ozon): statuses, UINs, safe-packets.
/// </summary>
public class StoreOrderJobsTests : AppTestContext
{
    const string Sheet = ".dialog_overlay_show";

    [Fact]
    public async Task Job31_ListInternetOrders()
    {
        var shell = await OpenWorkAsync("Интернет заказы");

        // The list is ready once five numbered orders are shown.
        shell.Until(() => Assert.Equal(5, shell.FindAll(Shown + " .touch strong:contains('№')").Count));
        // Checks the exact display order, with the Ozon orders first.
        Assert.Equal(["№ 0112233445-0001", "№ 0112233446-0001", "№ 100502", "№ 100501", "№ 100503"],
            shell.FindAll(Shown + " .touch strong:contains('№')").Select(e => e.TextContent.Trim()));
        // Returns the text of the single card with that number; it throws if there are none or
        // several.
        var order = (string number) => shell.FindAll(Shown + " .touch").Single(e => e.TextContent.Contains("№ " + number)).TextContent;
        Assert.Contains("оплачен", order("100501"));
        // "оплачен" is also a substring of "не оплачен", so the negative check is what proves the
        // order is paid.
        Assert.DoesNotContain("не оплачен", order("100501"));
        Assert.Contains("(кредит)", order("100503"));
        Assert.Contains("Заказ ОЗОН", order("0112233445-0001"));
        // Item images arrive later as data URIs, so the check is retried.
        shell.Until(() => Assert.NotEmpty(shell.FindAll(Shown + " .touch img[src^='data:image']")));

        shell.Tap(Shown + " .touch:contains('№ 100501')");
        shell.Until(() => Assert.Contains("Кольцо золотое 585 с фианитом", shell.Find(Shown).TextContent));
        Assert.Contains("Заказ 100501", shell.Find(Shown + " h2").TextContent);
    }

    [Fact]
    public async Task Job32_ProcessSiteOrder()
    {
        var shell = await OpenWorkAsync("Интернет заказы");
        shell.Tap(Shown + " .touch:contains('№ 100501')");
        var save = Shown + " button:contains('Сохранить')";
        var sheet = Shown + " " + Sheet;
        // Save starts disabled while no position has a decision.
        shell.Until(() => Assert.True(shell.Find(save).HasAttribute("disabled")));

        shell.Tap(Shown + " .col_6 > div.form_control:contains('В наличии')");
        shell.Get(Shown + " input[placeholder='Введите УИН']").Change("2101000123000001");
        shell.Until(() => Assert.NotNull(shell.Find(Shown + " .la-check.text_success")));
        // With the second position still undecided, Save stays disabled.
        Assert.True(shell.Find(save).HasAttribute("disabled"));

        // The second position (index 1) is cancelled; Do runs the click inside the renderer.
        shell.Do(() => shell.FindAll(Shown + " .col_6 > div.form_control:contains('Отменить позицию')")[1].Click());
        // "Применить" stays disabled until a reason is chosen.
        Assert.True(shell.Get(sheet + " button:contains('Применить')").HasAttribute("disabled"));
        shell.Tap(sheet + " div.form_control:contains('Нет в наличии')");
        shell.Get(sheet + " input[type=text]").Change("Продан с витрины");
        shell.Tap(sheet + " button:contains('Применить')");
        // The :not([disabled]) selector matches only once both positions have a decision.
        shell.Tap(save + ":not([disabled])");

        shell.Until(() => Assert.Contains("Заказ готов к выдаче!", shell.Find(sheet).TextContent));
        var order = ServerState.StoreOrders.Single(o => o.Number == "100501");
        Assert.Equal(StoreOrderStateEnum.ZasymledComplete, order.Status);
        // Position statuses follow the order of positions: found, then not available.
        Assert.Equal([StatusOrderEnum.Found, StatusOrderEnum.NotAvailable], order.OrderPositions.Select(p => p.StatusOrder));
        Assert.Equal("Продан с витрины", order.OrderPositions[1].Message);

        shell.Tap(sheet + " button:contains('ОК')");
        // After OK, the list card shows the order as collected.
        shell.Until(() => Assert.Contains("Собран", shell.FindAll(Shown + " .touch").Single(e => e.TextContent.Contains("№ 100501")).TextContent));

        // A new order that came with no position list keeps saving off.
        ServerState.StoreOrders.Add(new StoreOrderDto { Number = "100599", Status = StoreOrderStateEnum.Created });
        // Rendered directly with order number 100599 as Param; the order has no positions.
        var empty = Render<PositionList>(p => p.Add(x => x.Param, 100599));
        empty.Until(() => Assert.True(empty.Find("button:contains('Сохранить')").HasAttribute("disabled")));
    }

    [Fact]
    public async Task Job33_AssignUinOfMarkedPosition()
    {
        await SignInAsync();
        // Created before rendering so it records every request made by the page.
        var requests = new RequestLog(Server.Services);
        var page = Render<PositionList>(p => p.Add(x => x.Param, 100501));
        page.Tap(".col_6 > div.form_control:contains('В наличии')");

        // Fifteen digits fail the 16-character length check on the client, and no validation
        // request is made.
        page.Get("input[placeholder='Введите УИН']").Change("210100012300000");
        page.Until(() => Assert.Contains("УИН должен состоять из 16 символов", page.Markup));
        Assert.DoesNotContain("/api/StoreOrders/ValidateUin", requests.Paths);

        page.Do(() => page.Find("input[placeholder='Введите УИН']").Change("2101000456000004"));
        // A well-formed UIN of another item is rejected by the server's validation.
        page.Until(() => Assert.Contains("УИН принадлежит другому товару", page.Markup));
        Assert.NotNull(page.Find(".la-times.text_error"));

        page.Do(() => page.Find("input[placeholder='Введите УИН']").Change("2101000123000002"));
        page.Until(() => Assert.NotNull(page.Find(".la-check.text_success")));
        Assert.DoesNotContain("УИН принадлежит другому товару", page.Markup);
        // Only a full-length UIN reaches the ValidateUin endpoint.
        Assert.Contains("/api/StoreOrders/ValidateUin", requests.Paths);

        var saved = Render<PositionList>(p => p.Add(x => x.Param, 100503));
        saved.Until(() => Assert.Contains("Заказ сохранен", saved.Markup));
        // Order 100503 is already saved, so its UIN field is read-only.
        Assert.True(saved.Find("input[placeholder='Введите УИН']").HasAttribute("disabled"));
    }

    [Fact]
    public async Task Job34_HandOrderToCourierWithSafePacket()
    {
        await SignInAsync();
        var packet = "12345";
        // The handler reads the packet variable when a scan happens, so reassigning it later
        // changes what the next scan returns.
        NotifierService.BarcodeScanerShowed += (_, onScan) => onScan(packet);
        var requests = new RequestLog(Server.Services);
        var page = Render<PositionList>(p => p.Add(x => x.Param, 100501));
        page.Tap(".col_6 > div.form_control:contains('В наличии')");
        page.Get("input[placeholder='Введите УИН']").Change("2101000123000001");
        page.Get(".la-check.text_success");
        for (var i = 0; i < 2; i++)
        {
            // Do runs the lambda immediately, so it uses the current value of i; each pass cancels
            // one position as handed to the courier.
            page.Do(() => page.FindAll(".col_6 > div.form_control:contains('Отменить позицию')")[i].Click());
            page.Tap(Sheet + " div.form_control:contains('Передан курьеру')");
            page.Tap(Sheet + " button:contains('Применить')");
            page.Until(() => Assert.Empty(page.FindAll(Sheet)));
        }
        page.Tap("button:contains('Сохранить'):not([disabled])");

        page.Until(() => Assert.Contains("Укажите № сейф-пакета для СДЭК", page.Find(Sheet).TextContent));
        // The save only asked for the packet; the order is still in Processing on the server.
        Assert.Equal(StoreOrderStateEnum.Processing, ServerState.StoreOrders.Single(o => o.Number == "100501").Status);
        page.Do(() => page.Find(Sheet + " input[type=text]").Change("сейф 1"));
        // "сейф 1" contains Cyrillic and a space, so the format check rejects it.
        page.Until(() => Assert.Contains("Штрихкод должен содержать только цифры, латиницу и спец символы", page.Find(Sheet).TextContent));
        page.Do(() => page.Find(Sheet + " input[type=text]").Change("12345"));
        // "12345" passes the format check, but a typed number is not enough: the sheet asks for a
        // scan, and Apply stays disabled with nothing sent.
        page.Until(() => Assert.Contains("Сосканируйте штрихкод сейфпакета для СДЭК", page.Find(Sheet).TextContent));
        Assert.True(page.Find(Sheet + " button:contains('Применить')").HasAttribute("disabled"));
        Assert.DoesNotContain("/api/StoreOrders/SendPacket", requests.Paths);

        // A scanned number is checked before it is sent: the short one never reaches the server.
        page.Tap(Sheet + " button[title='Сканировать ШК']");
        packet = "1234567890";
        page.Tap(Sheet + " button[title='Сканировать ШК']");
        page.Until(() => Assert.Contains("Заказ отправлен!", page.Find(Sheet).TextContent));
        // Exactly one SendPacket request was made, from the second scan.
        Assert.Single(requests.Paths, "/api/StoreOrders/SendPacket");
        var order = ServerState.StoreOrders.Single(o => o.Number == "100501");
        Assert.Equal(StoreOrderStateEnum.AwaitClient, order.Status);
        Assert.Equal("2101000123000001", order.OrderPositions[0].Uin);
        // Sending the order also records the UIN on the position and marks that UIN as sold.
        Assert.True(ServerState.Uins.Single(u => u.Uin == "2101000123000001").Sold);
    }

    [Fact]
    public async Task Job35_ProcessOzonOrder()
    {
        await SignInAsync();
        // For Ozon orders, Param is the order Id, here 7001.
        var page = Render<OzonPositionList>(p => p.Add(x => x.Param, 7001));
        page.Until(() => Assert.Contains("Заказ ОЗОН 0112233445-0001", page.Markup));
        Assert.True(page.Find("button:contains('Сохранить')").HasAttribute("disabled"));
        page.Tap(".col_6 > div.form_control:contains('В наличии')");
        page.Get("input[placeholder='Введите УИН']").Change("2101000456000004");
        page.Get(".la-check.text_success");
        page.Tap("button:contains('Сохранить'):not([disabled])");

        page.Until(() => Assert.Contains("Укажите № сейф-пакета для OZON", page.Find(Sheet).TextContent));
        page.Do(() => page.Find(Sheet + " input[type=text]").Change("OZ1234567"));
        page.Tap(Sheet + " button:contains('Применить'):not([disabled])");
        page.Until(() => Assert.Contains("Заказ отправлен!", page.Find(Sheet).TextContent));
        var order = ServerState.OzonOrders.Single(o => o.Id == 7001);
        // The Ozon order moves to InDisposal and stores the typed safe-package number.
        Assert.Equal((StoreOrderStateEnum.InDisposal, "OZ1234567"), (order.Status, order.SafePackage));
        Assert.Equal(StatusOrderEnum.Available, order.OrderPositions[0].Status);

        // Order 7002: the first position is in stock and the second is cancelled as defective,
        // which cancels the whole order and creates a defect request.
        var warehouse = Render<OzonPositionList>(p => p.Add(x => x.Param, 7002));
        warehouse.Tap(".col_6 > div.form_control:contains('В наличии')");
        warehouse.Do(() => warehouse.FindAll(".col_6 > div.form_control:contains('Отменить позицию')")[1].Click());
        warehouse.Tap(Sheet + " div.form_control:contains('Брак')");
        warehouse.Get(Sheet + " input[type=text]").Change("Царапина на стекле");
        warehouse.Tap(Sheet + " button:contains('Применить')");
        warehouse.Tap("button:contains('Сохранить'):not([disabled])");
        warehouse.Until(() => Assert.Contains("Заказ отменён!", warehouse.Find(Sheet).TextContent));
        Assert.Contains("На РП создана заявка на брак:", warehouse.Find(Sheet).TextContent);
        Assert.Equal(StoreOrderStateEnum.Cancel, ServerState.OzonOrders.Single(o => o.Id == 7002).Status);

        // A new order that came with no position list keeps saving off.
        ServerState.OzonOrders.Add(new OzonStoreOrderDto { Id = 7003, Number = "0112233445-0003", Status = StoreOrderStateEnum.NotProcessed });
        // An Ozon order with no positions keeps Save disabled, just like a site order.
        var empty = Render<OzonPositionList>(p => p.Add(x => x.Param, 7003));
        empty.Until(() => Assert.True(empty.Find("button:contains('Сохранить')").HasAttribute("disabled")));
    }
}

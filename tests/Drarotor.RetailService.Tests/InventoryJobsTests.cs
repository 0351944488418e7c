using Bunit;
using Drarotor.RetailService.Mobile.Components.Shared.Components;

namespace Drarotor.RetailService.Tests;

public class InventoryJobsTests : NetworkTestContext
{
    private const string Sheet = Shown + " .dialog_overlay_show";

    /// <summary>
    /// Signs in as the store director (groups 1 and 3), opens Work → "ТМЦ" (the store list) and
    /// returns the shell.
    /// </summary>
    private async Task<IRenderedComponent<ShellPage>> _openStoreListAsync()
    {
        var shell = await OpenWorkAsync("ТМЦ");
        shell.Until(() => Assert.Equal(3, shell.FindAll($"{Shown} .touch.separate_nested, {Shown} .touch:has(.separate_nested)").Count));
        return shell;
    }

    [Fact]
    public async Task Job20_CheckStoreGoodsInventory()
    {
        var shell = await _openStoreListAsync();
        string[] stores() => shell.FindAll($"{Shown} .touch:has(.separate_nested)").Select(s => s.TextContent.Trim()).ToArray();

        await shell.ChangeAsync($"{Shown} input[placeholder='Поиск по группам и объектам']", "Юг");
        shell.Until(() => Assert.Equal(["г. Москва, Ленинский пр-т, д. 45"], stores()));
        await shell.ChangeAsync($"{Shown} input[placeholder='Поиск по группам и объектам']", "");
        Assert.Equal(3, stores().Length);

        await shell.ClickAsync($"{Shown} .touch:has(.separate_nested):contains('Тверская')");
        shell.Until(() => Assert.Contains("ЮИ, всего:", shell.Find(Shown).TextContent));
        Assert.Contains("ТМЦ, всего:", shell.Find(Shown).TextContent);
        Assert.Contains("Не утверждено!", shell.Find(Shown).TextContent);
        // The director's own store, opened from the list, shows its balance too.
        shell.Until(() => Assert.Contains(184350.5m.ToString("N2"), shell.Find($"{Shown} table.detail").TextContent));

        // Yesterday's book was approved.
        var yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        await shell.InputAsync(() => shell.Find($"{Shown} input[type=date]"), yesterday);
        await shell.ChangeAsync($"{Shown} input[type=date]", yesterday);
        shell.Until(() => Assert.Contains("Утверждено: ", shell.Find(Shown).TextContent));

        // A group row whose stock changed opens its sales.
        await shell.ClickAsync($"{Shown} .touch.separate_top_light:contains('Кольца')");
        shell.Until(() => Assert.Contains("Кольцо золотое 585 с фианитом", shell.Find(Sheet).TextContent));
        Assert.Contains("Расход прочий", shell.Find(Sheet).TextContent);
    }

    [Fact]
    public async Task Job21_RefreshSapCashAndPledgeBalance()
    {
        var shell = await _openStoreListAsync();
        await shell.ClickAsync($"{Shown} .touch:has(.separate_nested):contains('Арбат')");
        shell.Until(() => Assert.Contains("Успешно", shell.Find($"{Shown} table.detail").TextContent));
        Assert.Contains(12500m.ToString("N2"), shell.Find($"{Shown} table.detail").TextContent);
        Assert.Equal("318", shell.Find($"{Shown} table.detail tr:contains('Количество ПЗ юв. изд.') td.align_right").TextContent.Trim());

        // SAP takes a few seconds: the request stays in process, the counts are hidden.
        await shell.ClickAsync($"{Shown} table.detail button:has(.la-sync)");
        shell.Until(() => Assert.Contains("Запрос в обработке", shell.Find($"{Shown} table.detail").TextContent));
        Assert.Empty(shell.FindAll($"{Shown} table.detail button:has(.la-sync)"));
        Assert.Equal("-", shell.Find($"{Shown} table.detail tr:contains('Количество ПЗ юв. изд.') td.align_right").TextContent.Trim());
        Assert.NotNull(ServerState.Store("4201").BalanceRequested);

        // Going back stops the polling.
        await shell.ClickAsync($"{Shown} .la-arrow-left");
        Assert.Contains("Объекты", shell.Find(Shown).TextContent);

        // A store the server no longer knows: its error shows instead of a failed page.
        ServerState.Stores.RemoveAll(s => s.ConsCode == "4102");
        await shell.ClickAsync($"{Shown} .touch:has(.separate_nested):contains('Ленинский')");
        shell.Until(() => Assert.Contains("Магазин не найден", shell.Find(Shown).TextContent));
        shell.Get($"{Shown} table.detail button:has(.la-sync)");
    }
}

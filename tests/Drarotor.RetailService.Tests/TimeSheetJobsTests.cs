/*
 * Walks the time sheet screens from Work → "Показатели": the director's own figures and her
 * group's stores, then one store's employees, then one employee's personal figures.
 */
using Bunit;

namespace Drarotor.RetailService.Tests;

public class TimeSheetJobsTests : NetworkTestContext
{
    [Fact]
    public async Task Job17_ViewTimeSheet_OwnThenStoreThenEmployee()
    {
        // Work → "Показатели": the director's own figures, the stores of her group (not 4102) and her store's employees.
        var shell = await OpenWorkAsync("Показатели");
        // Reads whatever page the shell shows now, so each check follows the latest navigation.
        string visible() => shell.Find(Shown).TextContent;
        shell.Until(() => Assert.Contains("Иванова Анна Сергеевна", visible()));
        Assert.Contains("Сегодня", visible());
        var stores = shell.FindAll($"{Shown} .separate_bottom_light.touch h5:has(strong)").Select(h => h.TextContent).ToList();
        // Two stores are shown, 4101 among them and never 4102.
        Assert.Equal(2, stores.Count);
        Assert.Contains(stores, s => s.Contains("4101"));
        Assert.DoesNotContain(stores, s => s.Contains("4102"));

        // timeSheets/store: the store's indicators and its employees.
        await shell.ClickAsync($"{Shown} .separate_bottom_light.touch:contains('4101')");
        shell.Until(() => Assert.Contains("Кузнецова Мария Игоревна", visible()));
        Assert.Contains("4101 - ", shell.Find($"{Shown} h6").TextContent);
        // The store page lists its employees but not the director's own figures.
        Assert.DoesNotContain("Иванова Анна Сергеевна", visible());

        // timeSheets/personal: that employee's own figures.
        await shell.ClickAsync($"{Shown} .separate_bottom_light.touch:contains('Кузнецова Мария Игоревна')");
        shell.Until(() => Assert.Contains("Кузнецова Мария Игоревна", shell.Find($"{Shown} .panel_light h5").TextContent));
        // The personal page has no tappable rows.
        Assert.Empty(shell.FindAll($"{Shown} .separate_bottom_light.touch"));
    }
}

/*
 * Walks the profile tab inside the full shell. _openProfile signs in, renders ShellPage, taps the
 * third tab and waits for the employee's name; each test then looks only inside the Shown part of
 * the markup. One test steps down the bonus wish shop from categories to priced products. The
 * other opens the profile entries in turn and checks both StateManager and the server records they
 * change. Its steps depend on order: logs are sent twice in a row, and blocking the account, which
 * signs out, comes last.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Drarotor.RetailService.Mobile.Components.Shared.Components;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Jobs 50-51 of the profile tab, through the shell: the bonus wish shop and the profile's own entries.
/// </summary>
public class ProfileJobsTests : AppTestContext
{
    async Task<IRenderedComponent<ShellPage>> _openProfile()
    {
        await SignInAsync();
        var shell = Render<ShellPage>();
        // Third item of the tab bar; the selector depends on the order of the tabs.
        shell.Find(".tab_navigation li:nth-child(3) div.touch").Click();
        await shell.UntilAsync(() => Assert.Contains("Иванова Анна Сергеевна", shell.Find(Shown).TextContent));
        return shell;
    }

    [Fact]
    public async Task Job50_BrowseBonusWishShop()
    {
        var shell = await _openProfile();
        shell.Find(Shown + " div.touch:contains('Магазин желаний')").Click();
        await shell.UntilAsync(() => Assert.Contains("Подарочные сертификаты", shell.Find(Shown).TextContent));
        Assert.Contains("Категории", shell.Find(Shown).TextContent);

        // A category with sub-categories opens them; a last one opens its products with the price in coins.
        shell.Find(Shown + " div.touch:contains('Электроника')").Click();
        await shell.UntilAsync(() => Assert.Contains("Наушники", shell.Find(Shown).TextContent));
        Assert.DoesNotContain("Подарочные сертификаты", shell.Find(Shown).TextContent);

        shell.Find(Shown + " div.touch:contains('Наушники')").Click();
        await shell.UntilAsync(() => Assert.Contains("Беспроводные наушники", shell.Find(Shown).TextContent));
        // The price and the coin icon are matched in the raw HTML, with any whitespace allowed
        // between 900 and the icon.
        Assert.Matches(@"900\s*<i class=""las la-coins", shell.Find(Shown).InnerHtml);
        // A product of another sub-category must not appear in this list.
        Assert.DoesNotContain("Фитнес-браслет", shell.Find(Shown).TextContent);
    }

    [Fact]
    public async Task Job51_ProfileHome()
    {
        var shell = await _openProfile();
        var employee = ServerState.Employees[0];
        string shown() => shell.Find(Shown).TextContent;
        // Taps the entry named entry and waits until the opened form shows the text form.
        async Task open(string entry, string form)
        {
            shell.Find(Shown + $" div.touch:contains('{entry}')").Click();
            await shell.UntilAsync(() => Assert.Contains(form, shown()));
        }

        await open("Бонусы", "Бонусов: 1250");
        Assert.Contains("Победа в конкурсе «Лучший продавец месяца»", shown());

        // The promo code comes with the periodic state refresh.
        await StateManager.RefreshState();
        await open("Промокод", "ANNA-2025");

        await open("Настройки", "Вибрация при сканировании");
        shell.Find(Shown + " label:contains('Вибрация при сканировании') input").Change(true);
        shell.Find(Shown + " button:contains('Сохранить')").Click();
        // Waiting on StateManager first means the save has returned; the next line then checks the
        // same flag in the server's copy of the profile.
        await shell.UntilAsync(() => Assert.True(StateManager.Employee.CustomSettings.ScanerWithVibration));
        Assert.True(employee.Profile.CustomSettings.ScanerWithVibration);

        // Logs go once; again within the interval only a pop-up tells when.
        var files = ServerState.Files.Count;
        await open("Отправить логи", "Отправить логи приложения разработчикам?");
        shell.Find(Shown + " button:contains('Отправить')").Click();
        await shell.UntilAsync(() => Assert.Contains("Логи успешно отправлены", shown()));
        Assert.StartsWith("log_00012345_", ServerState.Files.Last().Name);
        await open("Отправить логи", "Отправить логи приложения разработчикам?");
        shell.Find(Shown + " button:contains('Отправить')").Click();
        await shell.UntilAsync(() => Assert.Contains("Логи уже были недавно отправлены", shown()));
        Assert.Equal(files + 1, ServerState.Files.Count);

        // Blocking the account ends the session and leads to sign-in.
        await open("Заблокировать учетную запись", "Вход в приложение станет недоступен.");
        shell.Find(Shown + " button:contains('Заблокировать')").Click();
        await shell.UntilAsync(() => Assert.EndsWith("/login", Services.GetRequiredService<NavigationManager>().Uri));
        // The check expects id 1 in the blocked list and no token left that maps to it.
        Assert.Contains(1, ServerState.BlockedEmployees);
        Assert.DoesNotContain(1, ServerState.Tokens.Values);
        Assert.False(StateManager.IsUserAuthenticated);
    }
}

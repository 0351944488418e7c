using Bunit;
using Drarotor.RetailService.Mobile.Components.Shared.Components;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Jobs 50-51 of the profile tab, through the shell: the bonus wish shop and the profile's own entries.
/// </summary>
public class ProfileJobsTests : AppTestContext
{
    static readonly TimeSpan _wait = TimeSpan.FromSeconds(10);
    const string _shown = ".shell_page:not(.shell_page_hidden) ";

    async Task<IRenderedComponent<ShellPage>> _openProfile()
    {
        await SignInAsync();
        var shell = Render<ShellPage>();
        shell.Find(".tab_navigation li:nth-child(3) div.touch").Click();
        shell.WaitForAssertion(() => Assert.Contains("Иванова Анна Сергеевна", shell.Find(_shown).TextContent), _wait);
        return shell;
    }

    [Fact]
    public async Task Job50_BrowseBonusWishShop()
    {
        var shell = await _openProfile();
        shell.Find(_shown + "div.touch:contains('Магазин желаний')").Click();
        shell.WaitForAssertion(() => Assert.Contains("Подарочные сертификаты", shell.Find(_shown).TextContent), _wait);
        Assert.Contains("Категории", shell.Find(_shown).TextContent);

        // A category with sub-categories opens them; a last one opens its products with the price in coins.
        shell.Find(_shown + "div.touch:contains('Электроника')").Click();
        shell.WaitForAssertion(() => Assert.Contains("Наушники", shell.Find(_shown).TextContent), _wait);
        Assert.DoesNotContain("Подарочные сертификаты", shell.Find(_shown).TextContent);

        shell.Find(_shown + "div.touch:contains('Наушники')").Click();
        shell.WaitForAssertion(() => Assert.Contains("Беспроводные наушники", shell.Find(_shown).TextContent), _wait);
        Assert.Matches(@"900\s*<i class=""las la-coins", shell.Find(_shown).InnerHtml);
        Assert.DoesNotContain("Фитнес-браслет", shell.Find(_shown).TextContent);
    }
}

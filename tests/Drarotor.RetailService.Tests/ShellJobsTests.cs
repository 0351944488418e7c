using AngleSharp.Dom;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared;
using Drarotor.RetailService.Mobile.Components.Shared.Components;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// The shell's tabs and page stacks, the back press as the platform hands it on, and push taps.
/// </summary>
public class ShellJobsTests : AppTestContext
{
    [Fact]
    public async Task Job06_NavigateBetweenTabsAndBack()
    {
        // A device the employee has signed in on before, so no welcome page comes first.
        ServerState.Employees[0].Devices.Add(Services.GetRequiredService<IPlatformDeviceService>().GetDeviceGuid());
        await SignInAsync();
        var shell = Render<ShellPage>();
        _shows(shell, "Главная");

        shell.FindAll("ul.tab_navigation li div")[1].Click();
        _shows(shell, "Инструменты приложения");
        _page(shell).QuerySelector("div.touch:contains('Новости')").Click();
        _shows(shell, "Летняя распродажа");

        // Back closes the open sheet first, then leaves the page.
        _page(shell).QuerySelector("div.touch:contains('Летняя распродажа')").Click();
        shell.Until(() => Assert.Single(_page(shell).QuerySelectorAll(".dialog_overlay_show")));
        Assert.True(await shell.InvokeAsync(NotifierService.OnPlatformGoBackClicked));
        Assert.Empty(_page(shell).QuerySelectorAll(".dialog_overlay_show"));
        _shows(shell, "Новости компании");

        _page(shell).QuerySelector("span.header_button:has(i.la-arrow-left)").Click();
        _shows(shell, "Инструменты приложения");

        // On a tab root back returns to the home tab; there it closes the home pop-up, and then it is
        // left to the platform.
        Assert.True(await shell.InvokeAsync(NotifierService.OnPlatformGoBackClicked));
        _shows(shell, "Главная");
        shell.Until(() => Assert.Contains("Новый конкурс", shell.Find(".dialog_overlay_show").TextContent));
        Assert.True(await shell.InvokeAsync(NotifierService.OnPlatformGoBackClicked));
        Assert.Empty(shell.FindAll(".dialog_overlay_show"));
        Assert.False(await shell.InvokeAsync(NotifierService.OnPlatformGoBackClicked));
    }

    [Fact]
    public async Task Job07_OpenAPushNotification()
    {
        await SignInAsync();
        var layout = Render<MainLayout>();
        layout.Until(() => Assert.Single(layout.FindAll("ul.tab_navigation")));

        await layout.InvokeAsync(() => Services.GetRequiredService<IPlatformDeviceService>()
            .RiseNewNotificationClicked(new NotificationInfo { Id = 2, Type = NotificationFieldType.News }));

        layout.Until(() =>
        {
            Assert.Contains("Новости компании", _page(layout).TextContent);
            Assert.Contains("С 20 июня скидки до 30% на серебро", _page(layout).QuerySelector(".dialog_overlay_show").TextContent);
        });
        Assert.Equal("selected", layout.FindAll("ul.tab_navigation li div")[0].ClassList.Last());
    }

    /// <summary>
    /// Waits until the page the shell shows holds the text (a tap may wait for a load in progress).
    /// </summary>
    private static void _shows(IRenderedComponent<Microsoft.AspNetCore.Components.IComponent> shell, string text) =>
        shell.Until(() => Assert.Contains(text, _page(shell).TextContent));

    /// <summary>
    /// The page the shell shows now.
    /// </summary>
    private static IElement _page(IRenderedComponent<Microsoft.AspNetCore.Components.IComponent> shell) =>
        shell.Find(".shell_page:not(.shell_page_hidden)");
}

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
        shell.Shows("Главная");

        shell.FindAll("ul.tab_navigation li div")[1].Click();
        shell.Shows("Инструменты приложения");
        _page(shell).QuerySelector("div.touch:contains('Новости')").Click();
        shell.Shows("Летняя распродажа");

        // Back closes the open sheet first, then leaves the page.
        _page(shell).QuerySelector("div.touch:contains('Летняя распродажа')").Click();
        shell.Until(() => Assert.Single(_page(shell).QuerySelectorAll(".dialog_overlay_show")));
        Assert.True(await shell.InvokeAsync(NotifierService.OnPlatformGoBackClicked));
        Assert.Empty(_page(shell).QuerySelectorAll(".dialog_overlay_show"));
        shell.Shows("Новости компании");

        _page(shell).QuerySelector("span.header_button:has(i.la-arrow-left)").Click();
        shell.Shows("Инструменты приложения");

        // On a tab root back returns to the home tab; there it closes the home pop-up, and then it is
        // left to the platform.
        Assert.True(await shell.InvokeAsync(NotifierService.OnPlatformGoBackClicked));
        shell.Shows("Главная");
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
    /// The page the shell shows now.
    /// </summary>
    private static IElement _page(IRenderedComponent<Microsoft.AspNetCore.Components.IComponent> shell) =>
        shell.Find(Shown);
}

/*
 * Runs start-up and session scenarios by rendering MainLayout against the test server and changing
 * ServerState between steps. The scenarios are an outdated app version, a saved session whose
 * version check fails and is retried, a profile refreshed each round until a 401, and a token that
 * no longer matches the signed-in employee. Address, app state and server state are polled through
 * _waitUntil, since no render reports them. Markup waits use bUnit's Until.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using AppUpdatePage = Drarotor.RetailService.Mobile.Components.Pages.AppUpdate.Index;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Start-up and session jobs, driven through MainLayout as the browser host shows it.
/// </summary>
public class SessionJobsTests : AppTestContext
{
    /// <summary>
    /// The plain NavigationManager is enough here, since only Uri and BaseUri are read.
    /// </summary>
    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    [Fact]
    public async Task Job03_UpdateAnOutdatedApp()
    {
        // The minimum version for the universal platform is set high enough that the running app
        // counts as outdated.
        ServerState.MinAppVersions[PlatformType.Universal] = "999.0";
        await SignInAsync();

        var layout = Render<MainLayout>();

        _waitUntil(() => Navigation.Uri == Navigation.BaseUri + "app-update");
        // No tab bar means the shell was never shown.
        Assert.Empty(layout.FindAll("ul.tab_navigation"));

        var page = Render<AppUpdatePage>();
        Assert.Contains("Приложение устарело. Необходимо установить новую версию.", page.Markup);
        page.Find("button:contains('Обновить приложение')").Click();
        // The update button sends the app back to the base address.
        Assert.Equal(Navigation.BaseUri, Navigation.Uri);
    }

    [Fact]
    public async Task Job04_ReopenWithSavedSession_AndRetryAfterConnectionFailure()
    {
        // A session kept in storage by an earlier run of the app.
        var token = await new AccountClient(new HttpClient { BaseAddress = new Uri(ApiBaseAddress) })
            .GetTokenByPasswordAsync(new GetTokenByPasswordQuery { Login = "shop101", Password = "Shop101!", EmployeeLogin = "1234" });
        // The token is written under the keys the app reads at start-up, so MainLayout starts with
        // a session without SignInAsync.
        var storage = Services.GetRequiredService<IPlatformStorageService>();
        await storage.SetItem("_accessTokenScheme", token.AccessTokenScheme);
        await storage.SetItem("_accessToken", token.AccessToken);
        // The server then fails on the version check.
        ServerState.MinAppVersions[PlatformType.Universal] = "?";

        var layout = Render<MainLayout>();

        // The failed version check shows the no-connection screen, with the server's 500 in the
        // error form.
        layout.Until(() => Assert.Contains("Нет связи с сервером", layout.Markup));
        Assert.Equal("Ошибка сервера (500)", layout.FindComponent<ErrorForm>().Find(".dialog_overlay_show h5").TextContent);
        Assert.Empty(layout.FindAll("ul.tab_navigation"));

        // Removing the entry lets the next version check pass.
        ServerState.MinAppVersions.Remove(PlatformType.Universal);
        layout.Find("button:contains('Обновить')").Click();

        // After the retry the shell appears and the profile loads.
        layout.Until(() => Assert.Single(layout.FindAll("ul.tab_navigation")));
        layout.Until(() => Assert.Contains("Иванова Анна Сергеевна", layout.Markup));
        var employee = ServerState.Employees.First(e => e.Profile.Id == 1);
        // The retried start-up also registers this device with the employee.
        Assert.Contains(Services.GetRequiredService<IPlatformDeviceService>().GetDeviceGuid(), employee.Devices);
        // The server must record the employee as active with a last activity set.
        _waitUntil(() => employee.IsActive && employee.LastActivity != null);
    }

    [Fact]
    public async Task Job05_StaySignedIn_UntilA401SendsBackToLogin()
    {
        // A short interval lets several refresh rounds run within Steps.Wait.
        ServerState.Config.AutoUpdateInterval = TimeSpan.FromMilliseconds(200);
        await SignInAsync();
        var layout = Render<MainLayout>();
        layout.Until(() => Assert.Single(layout.FindAll("ul.tab_navigation")));

        // The profile is refreshed on every round.
        ServerState.Employees.First(e => e.Profile.Id == 1).Profile.Position = "Управляющий магазином";
        // The app's cached employee picks up the server-side change on a later round.
        _waitUntil(() => StateManager.Employee?.Position == "Управляющий магазином");

        // The server ends the session: the next round meets a 401.
        ServerState.Tokens.Clear();

        _waitUntil(() => Navigation.Uri == Navigation.BaseUri + "login");
        var errorForm = layout.FindComponent<ErrorForm>();
        // The 401 message stays in the error form after the redirect to login.
        errorForm.Until(() => Assert.Equal("Ошибка сервера (401)", errorForm.Find(".dialog_overlay_show h5").TextContent));
    }

    [Fact]
    public async Task Job05_ProfileRefused_LogsOut()
    {
        ServerState.Config.AutoUpdateInterval = TimeSpan.FromMilliseconds(200);
        await SignInAsync();
        var layout = Render<MainLayout>();
        layout.Until(() => Assert.Single(layout.FindAll("ul.tab_navigation")));

        // The token now stands for another employee, so the server refuses the signed-in one's profile.
        var token = ServerState.Tokens.Keys.Single();
        // The token now maps to employee 2, so requests for employee 1's profile are refused.
        ServerState.Tokens[token] = 2;

        _waitUntil(() => Navigation.Uri == Navigation.BaseUri + "login");
        // Logging out clears app state, removes the stored token and ends the server-side token.
        Assert.False(StateManager.IsUserAuthenticated);
        Assert.False(LocalStorage.ContainsKey("_accessToken"));
        Assert.Empty(ServerState.Tokens);
    }

    /// <summary>
    /// Waits for what no render announces: the address, the app's state, the server's state.
    /// </summary>
    private static void _waitUntil(Func<bool> condition) => Assert.True(SpinWait.SpinUntil(condition, Steps.Wait));
}

/*
 * Covers both ways of logging in on the login page: by phone and SMS code, and by store login,
 * password and a third field. Each test initialises StateManager before rendering. Results are
 * checked in StateManager and in the codes and tokens the fake server records. The helpers fill
 * fields one by one, or submit the code form on the renderer's thread.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using LoginPage = Drarotor.RetailService.Mobile.Components.Pages.Login.Index;

namespace Drarotor.RetailService.Tests;

public class LoginJobsTests : AppTestContext
{
    [Fact]
    public async Task Job01_LogInByPhoneAndSmsCode()
    {
        await StateManager.Initialize();
        var page = Render<LoginPage>();

        // Six digits keep submit disabled; ten digits are accepted and shown with the +7 mask.
        page.Find("input[type=tel]").Input("916123");
        Assert.True(page.Find("button[type=submit]").HasAttribute("disabled"));
        page.Find("input[type=tel]").Input("9161234567");
        Assert.Equal("+7 (916) 123-45-67", page.Find("input[type=tel]").GetAttribute("value"));
        page.Find("form").Submit();

        page.Until(() => Assert.Contains("Проверочный код", page.Markup));
        var sent = Assert.Single(ServerState.Codes);
        Assert.Equal("9161234567", sent.Phone);
        // A two-digit code keeps the sign-in button disabled; input and check run together on the
        // renderer's thread.
        await page.InvokeAsync(() =>
        {
            page.Find("input[type=number]").Input("12");
            Assert.True(page.Find("button:contains('Войти')").HasAttribute("disabled"));
        });

        // The wrong code is whichever of 0000 and 1111 differs from the sent one, so it never
        // matches: a sent 0000 gives 1111, and any other code gives 0000.
        await _enterCode(page, sent.Code == "0000" ? "1111" : "0000");
        page.Until(() => Assert.Contains("Неверный код подтверждения", page.Markup));
        Assert.Empty(ServerState.Tokens);

        await _enterCode(page, sent.Code);

        // After the right code: the code is marked used, exactly one token exists, and navigation
        // must reach the base URI; SpinUntil polls the URI for up to Steps.Wait, as the redirect
        // can come after authentication.
        page.Until(() => Assert.True(StateManager.IsUserAuthenticated, page.Markup));
        Assert.Equal("00012345", StateManager.Employee.EmployeeCode);
        Assert.True(sent.Used);
        Assert.Equal(1, Assert.Single(ServerState.Tokens).Value);
        var navigation = Services.GetRequiredService<NavigationManager>();
        Assert.True(SpinWait.SpinUntil(() => navigation.Uri == navigation.BaseUri, Steps.Wait), navigation.Uri);
    }

    [Fact]
    public async Task Job01_UnknownPhone_ShowsMessageAndSendsNoCode()
    {
        await StateManager.Initialize();
        var page = Render<LoginPage>();

        page.Find("input[type=tel]").Input("9990000000");
        page.Find("form").Submit();

        page.Until(() => Assert.Contains("Сотрудник по данному номеру не найден", page.Markup));
        Assert.Empty(ServerState.Codes);
        Assert.DoesNotContain("Проверочный код", page.Markup);
    }

    [Fact]
    public async Task Job02_LogInByStoreLoginAndPassword()
    {
        await StateManager.Initialize();
        var page = Render<LoginPage>();
        // This link switches the form to the store-login fields.
        page.Find("span:contains('Телефон не подходит?')").Click();

        _typeStoreCredentials(page, "shop101", "Shop101!", "1234");
        Assert.False(page.Find("button[type=submit]").HasAttribute("disabled"));
        page.Find("form").Submit();

        page.Until(() => Assert.True(StateManager.IsUserAuthenticated, page.Markup));
        Assert.Equal("00012345", StateManager.Employee.EmployeeCode);
    }

    [Fact]
    public async Task Job02_WrongStorePassword_ShowsServerMessage()
    {
        await StateManager.Initialize();
        var page = Render<LoginPage>();
        page.Find("span:contains('Телефон не подходит?')").Click();

        // With only two of the three fields filled, submit stays disabled; the second call refills
        // the first two fields and adds the third.
        _typeStoreCredentials(page, "shop101", "wrong");
        Assert.True(page.Find("button[type=submit]").HasAttribute("disabled"));
        _typeStoreCredentials(page, "shop101", "wrong", "1234");
        page.Find("form").Submit();

        page.Until(() => Assert.Contains("Неверный логин или пароль магазина", page.Markup));
        Assert.False(StateManager.IsUserAuthenticated);
        Assert.Empty(ServerState.Tokens);
    }

    /// <summary>
    /// Fills the form's inputs in document order, one value per input, and raises input then keyup
    /// on each; FindAll runs again for every event, so each event reaches the current element after
    /// a re-render.
    /// </summary>
    private static void _typeStoreCredentials(IRenderedComponent<LoginPage> page, params string[] values)
    {
        for (var i = 0; i < values.Length; i++)
        {
            page.FindAll("form input")[i].Input(values[i]);
            page.FindAll("form input")[i].KeyUp();
        }
    }

    /// <summary>
    /// Types the code into the sheet and presses "Войти", in one go on the renderer's thread.
    /// </summary>
    private static Task _enterCode(IRenderedComponent<LoginPage> page, string code) => page.InvokeAsync(() =>
    {
        page.Find("input[type=number]").Input(code);
        // The code sheet's form is the second form on the page, hence index 1.
        page.FindAll("form")[1].Submit();
    });
}

/*
 * Drives the accounts-info page against the in-process server stub from AppTestContext, signed in
 * either as the seeded store employee by password or as an office employee by phone and SMS code.
 * Each test clicks through the page's dialogs, then checks both the rendered markup and the stub's
 * employee records in ServerState, so a passing test shows that the server's stored value changed,
 * not only the screen. Job47 also checks that a second password request within the interval never
 * reaches the server. Job49 plays the browser's part itself by fetching the link the app opened.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Web.Services;
using AccountsInfoPage = Drarotor.RetailService.Mobile.Components.Pages.AccountsInfo.Index;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Jobs 47-49: SAP credentials, and the computer password of an office employee.
/// </summary>
public class AccountsInfoJobsTests : AppTestContext
{
    /// <summary>
    /// The office employee has no store, so signs in by phone and SMS code.
    /// </summary>
    async Task<IRenderedComponent<AccountsInfoPage>> _openAsOfficeEmployee()
    {
        await SignInByPhoneAsync("+7 (916) 765-43-21", "00054321");
        var page = Render<AccountsInfoPage>();
        // Waiting for this login to appear means the page has finished loading, so later Find
        // calls see the loaded markup rather than a loading state.
        await page.UntilAsync(() => Assert.Contains("PETROV_SN", page.Markup));
        return page;
    }

    [Fact]
    public async Task Job47_ViewSapCredentialsAndGenerateNewPassword()
    {
        await SignInAsync();
        // This is a reference to the stub's own record, so later reads of SapPassword see what the
        // server stored after the click.
        var employee = ServerState.Employees[0];
        var page = Render<AccountsInfoPage>();
        await page.UntilAsync(() => Assert.Contains("Sap-7Kq2", page.Markup));
        Assert.Contains("IVANOVA_AS", page.Markup);
        Assert.DoesNotContain("Учетные данные компьютера", page.Markup);

        // The first click only opens a confirmation, and the second button confirms it.
        page.Find("button:contains('Сгенерировать новый')").Click();
        Assert.Contains("Cтарый пароль станет недействительным! Сгенерировать новый пароль?", page.Markup);
        page.Find("button:contains('Сгенерировать')").Click();
        // The new password is read from the server record, and the page must then show that same
        // value.
        await page.UntilAsync(() => Assert.NotEqual("Sap-7Kq2", employee.SapPassword));
        await page.UntilAsync(() => Assert.Contains(employee.SapPassword, page.Find(".sap_account__password").TextContent));
        // The time of the next allowed change is kept in the test's localStorage dictionary, and
        // the second attempt below depends on it.
        Assert.True(LocalStorage.ContainsKey("nextChangeSapAccountPasswordDatetime"));

        // Again within the interval (5 minutes): a pop-up, and nothing is asked of SAP.
        var password = employee.SapPassword;
        page.Find("button:contains('Сгенерировать новый')").Click();
        page.Find("button:contains('Сгенерировать')").Click();
        await page.UntilAsync(() => Assert.Contains("Пароль уже был недавно изменен", page.Markup));
        // The interval is 5 minutes and only a few seconds have passed, so the countdown reads 4
        // minutes and 5x seconds; any last digit is allowed to absorb timing.
        Assert.Matches(@"<strong>4 минуты 5\d секунд", page.Markup);
        // An unchanged server password shows that the pop-up came from the app and no request was
        // sent.
        Assert.Equal(password, employee.SapPassword);
    }

    [Fact]
    public async Task Job48_ChangeComputerPassword()
    {
        var page = await _openAsOfficeEmployee();
        var employee = ServerState.Employees[1];
        page.Find("button:contains('Изменить пароль')").Click();
        // These are the login, old password, new password and confirmation; the old password is
        // deliberately wrong (Winter2024! against the stored Winter2025!).
        string[] values = ["s.petrov", "Winter2024!", "Spring2025!", "Spring2025!"];
        page.Find(".dialog_overlay_show input[type=text]").Input(values[0]);
        // The i-th value goes into password field i-1, so the button is checked as disabled with
        // zero, one and then two password fields filled.
        for (var i = 1; i < values.Length; i++)
        {
            Assert.True(page.Find("button:contains('Сменить')").HasAttribute("disabled"));
            page.FindAll(".dialog_overlay_show input[type=password]")[i - 1].Input(values[i]);
        }

        // A wrong old password: the server's message, the password stays.
        page.Find("button:contains('Сменить')").Click();
        await page.UntilAsync(() => Assert.Contains("Неверный старый пароль", page.Markup));
        Assert.Equal("Winter2025!", employee.DomainPassword);

        // Only the first password field, the old one, is corrected; the new password and its
        // confirmation keep Spring2025!.
        page.FindAll(".dialog_overlay_show input[type=password]")[0].Input("Winter2025!");
        page.Find("button:contains('Сменить')").Click();
        await page.UntilAsync(() => Assert.Contains("Пароль пользователя был успешно изменен!", page.Markup));
        Assert.Equal("Spring2025!", employee.DomainPassword);
    }

    [Fact]
    public async Task Job49_ResetComputerPasswordViaMultifactor()
    {
        // This is filled by the OnOpenUrl event subscribed below; the cast relies on
        // AppTestContext registering PlatformExternalLinksService.
        ExternalLink link = null;
        var page = await _openAsOfficeEmployee();
        ((PlatformExternalLinksService)Services.GetRequiredService<IPlatformExternalLinksService>()).OnOpenUrl += (_, l) => link = l;
        page.Find("button:contains('Сбросить пароль')").Click();
        // Continue stays disabled until a login is typed.
        Assert.True(page.Find("button:contains('Продолжить')").HasAttribute("disabled"));

        page.Find(".dialog_overlay_show input[type=text]").Input("s.petrov");
        page.Find("button:contains('Продолжить')").Click();
        await page.UntilAsync(() => Assert.Contains("Пароль для логина s.petrov будет сброшен.", page.Markup));
        page.Find(".dialog_overlay_show button:contains('Сбросить')").Click();

        // The Multifactor page opens in a new tab; confirming there resets the password.
        await page.UntilAsync(() => Assert.NotNull(link));
        // The URL the service raised must be the one passed to the JS open call, so the page
        // really opens it in a tab.
        Assert.Equal(link.Url, JSInterop.VerifyInvoke("open").Arguments[0]);
        // A plain GET on the link reaches the stub's confirmation page, which resets the password
        // on the server.
        using var browser = new HttpClient();
        Assert.Contains("Пароль был успешно сброшен", await browser.GetStringAsync(link.Url));
        Assert.NotEqual("Winter2025!", ServerState.Employees[1].DomainPassword);

        // On the phone the in-app view then reaches the app's profile address and reports success.
        var done = $"{ClientConfig.GetBaseUrl()}profile?IsPasswordReseted=true";
        // The in-app view counts as finished only on an address that passes SuccessCondition; this
        // profile address with IsPasswordReseted=true must pass.
        Assert.True(link.SuccessCondition(done));
        // The callback runs on the renderer's dispatcher, so its state change is rendered before
        // the markup is checked.
        await page.InvokeAsync(() => link.SuccessCallback(done));
        Assert.Contains("Пароль был успешно сброшен. Новый пароль был отправлен на ваш номер.", page.Markup);
    }
}

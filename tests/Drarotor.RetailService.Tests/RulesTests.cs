/*
 * Checks app-wide rules against the test server and a bUnit renderer. It covers how SummaryError
 * and FieldError place one server refusal's errors, how ApiProxyResponse.HandleResponse splits a
 * response into an item or errors, what StateManager.ExecApi does with thrown exceptions, and how
 * ShellPage's tab stacks react to a replacing GoTo and to a tap on the active tab. Services,
 * ServerState, StateManager, NotifierService and SignInAsync are inherited from AppTestContext.
 */
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using NewsPage = Drarotor.RetailService.Mobile.Components.Pages.News.Index;
using WorkPage = Drarotor.RetailService.Mobile.Components.Pages.Work.Index;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// The rules the jobs rest on: where server errors are shown, how a response is taken in, what a
/// failed call does to the screen, and how the shell keeps its page stacks.
/// </summary>
public class RulesTests : AppTestContext
{
    /// <summary>
    /// Resolved as BunitNavigationManager rather than NavigationManager, so the test can read
    /// History.
    /// </summary>
    private BunitNavigationManager Navigation => Services.GetRequiredService<BunitNavigationManager>();

    [Fact]
    public async Task ServerErrors_SummaryKeyInTheRedBlock_FieldKeysUnderTheirFieldWhateverTheCase()
    {
        // A second code for the same phone within a minute is refused with a summary and a field error.
        var client = new AccountClient(new HttpClient { BaseAddress = new Uri(ApiBaseAddress) });
        // The first request succeeds and opens the one-minute window. Only the second one, for the
        // same phone, is refused.
        await client.GetMobileIdAuthorizeCodeAsync(new MobileIdAuthorizeCodeCommand { Phone = "9161234567" });
        var refused = await client.GetMobileIdAuthorizeCodeAsync(new MobileIdAuthorizeCodeCommand { Phone = "9161234567" });
        // Without a summary the markup check below would compare two empty lists and pass anyway.
        Assert.True(refused.HasSummaryErrors);

        // All three components get the same Errors dictionary. Builder sequence numbers must be
        // unique within the fragment.
        var view = Render(b =>
        {
            b.OpenComponent<SummaryError>(0);
            b.AddAttribute(1, nameof(SummaryError.Errors), refused.Errors);
            b.CloseComponent();
            b.OpenComponent<FieldError>(2);
            b.AddAttribute(3, nameof(FieldError.Errors), refused.Errors);
            // The key is given as "MobilePhone" but looked up as "mobilePhone" below, so the field
            // match is expected to ignore case.
            b.AddAttribute(4, nameof(FieldError.FieldName), "MobilePhone");
            b.CloseComponent();
            b.OpenComponent<FieldError>(5);
            b.AddAttribute(6, nameof(FieldError.Errors), refused.Errors);
            // The check below compares every div.error against the mobilePhone errors only, so
            // this "Code" field must render no div.error.
            b.AddAttribute(7, nameof(FieldError.FieldName), "Code");
            b.CloseComponent();
        });

        // Summary errors appear as h5 elements in .block_info_alt_error, in the order
        // GetSummaryErrors returns them.
        Assert.Equal(refused.GetSummaryErrors(), view.FindAll(".block_info_alt_error h5").Select(e => e.TextContent));
        Assert.Equal(refused.GetFieldError("mobilePhone"), view.FindAll("div.error").Select(e => e.TextContent));
    }

    [Fact]
    public void HandleResponse_TakesItemOnSuccess_ErrorsOnRefusal_AndNothingFromAFailedCall()
    {
        var ok = new CommandResponse();
        var refused = new CommandResponse();
        refused.SetFieldError("Comment", "Заполните комментарий");
        // Only the fourth argument appends "+" and only the fifth appends "-", so the string
        // records which callback ran and in what order.
        var calls = "";

        CommandResponse item = null;
        Dictionary<string, List<string>> errors = null;
        // On a refusal, item stays null and errors becomes the response's own dictionary, the same
        // instance.
        new ApiProxyResponse<CommandResponse>(refused, true).HandleResponse(ref item, ref errors, () => calls += "+", () => calls += "-");
        Assert.Null(item);
        Assert.Same(refused.Errors, errors);
        // A failed call leaves both ref values as they were, so errors still holds the earlier
        // refusal.
        new ApiProxyResponse<CommandResponse>(null, false).HandleResponse(ref item, ref errors, () => calls += "+", () => calls += "-");
        Assert.Same(refused.Errors, errors);
        // On success the item is taken and errors is reset to null. After the three calls, exactly
        // two callbacks have run, giving "-+".
        new ApiProxyResponse<CommandResponse>(ok, true).HandleResponse(ref item, ref errors, () => calls += "+", () => calls += "-");
        Assert.Same(ok, item);
        Assert.Null(errors);
        Assert.Equal("-+", calls);

        // The out overload has no earlier value to keep, so on failure it gives a null item and an
        // empty, non-null dictionary.
        new ApiProxyResponse<CommandResponse>(null, false).HandleResponse(out var outItem, out var outErrors);
        Assert.Null(outItem);
        Assert.Empty(outErrors);
        new ApiProxyResponse<CommandResponse>(refused, true).HandleResponse(out outItem, out outErrors);
        Assert.Null(outItem);
        Assert.Same(refused.Errors, outErrors);
        // This overload gets only a success callback, which appends a second "+".
        new ApiProxyResponse<CommandResponse>(ok, true).HandleResponse(out outItem, out outErrors, () => calls += "+");
        Assert.Same(ok, outItem);
        Assert.Null(outErrors);
        Assert.Equal("-++", calls);
    }

    [Theory]
    [InlineData(401, true)]
    [InlineData(403, true)]
    [InlineData(500, false)]
    public async Task ExecApi_ShowsTheServerRefusal_AndSendsToLoginOn401And403(int statusCode, bool toLogin)
    {
        var shown = new List<string>();
        NotifierService.ErrorFormShowed += (_, message) => shown.Add(message);

        // The delegate throws instead of calling the server, so only ExecApi's failure path runs.
        var result = await StateManager.ExecApi<CommandResponse>(() =>
            throw new ApiException($"Ошибка сервера ({statusCode})", statusCode, ""));

        Assert.False(result.IsSuccess);
        Assert.Null(result.Item);
        Assert.Equal([$"Ошибка сервера ({statusCode})"], shown);
        // For 401 and 403 the redirect may come later, so the test waits up to Steps.Wait. For
        // 500, a 200 ms wait must end without reaching login.
        Assert.Equal(toLogin, SpinWait.SpinUntil(() => Navigation.Uri == Navigation.BaseUri + "login", toLogin ? Steps.Wait : TimeSpan.FromMilliseconds(200)));
    }

    [Fact]
    public async Task ExecApi_ShowsOtherFailures_ButNotACancelledCall()
    {
        var shown = new List<string>();
        NotifierService.ErrorFormShowed += (_, message) => shown.Add(message);

        // A transport failure shows its own message. The cancelled call below shows nothing, so
        // exactly one message is captured.
        var failed = await StateManager.ExecApi<CommandResponse>(() => throw new HttpRequestException("Connection refused"));
        var cancelled = await StateManager.ExecApi<CommandResponse>(() => throw new OperationCanceledException("Отменено"));

        Assert.False(failed.IsSuccess);
        Assert.False(cancelled.IsSuccess);
        Assert.Equal(["Connection refused"], shown);
        // An empty history means neither failure navigated anywhere.
        Assert.Empty(Navigation.History);
    }

    [Fact]
    public async Task Shell_GoToWithReplaceSwapsTheTopPage_AndTappingTheActiveTabReturnsToItsRoot()
    {
        // Registers this test device with the first employee before sign-in, so no welcome page
        // comes first.
        ServerState.Employees[0].Devices.Add(Services.GetRequiredService<IPlatformDeviceService>().GetDeviceGuid());
        await SignInAsync();
        var shell = Render<ShellPage>();
        // Index 1 is the work tab.
        shell.FindAll("ul.tab_navigation li div")[1].Click();
        shell.Shows("Инструменты приложения");

        await shell.InvokeAsync(() => shell.FindComponent<WorkPage>().Instance.GoTo("news"));
        shell.Shows("Новости компании");
        // The third argument replaces news with contests instead of pushing, so one back press
        // lands on the work root.
        await shell.InvokeAsync(() => shell.FindComponent<NewsPage>().Instance.GoTo("contests", null, true));
        shell.Shows("Конкурсы");
        await shell.InvokeAsync(NotifierService.OnPlatformGoBackClicked);
        shell.Shows("Инструменты приложения");

        await shell.InvokeAsync(() => shell.FindComponent<WorkPage>().Instance.GoTo("news"));
        shell.Shows("Новости компании");
        // Tapping the active tab while news is on top drops the stack back to the tab root.
        shell.FindAll("ul.tab_navigation li div")[1].Click();
        shell.Shows("Инструменты приложения");
        // The work tab is now at its root, so back goes on to the home tab.
        await shell.InvokeAsync(NotifierService.OnPlatformGoBackClicked);
        shell.Shows("Главная");
    }
}

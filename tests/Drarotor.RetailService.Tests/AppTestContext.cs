using Bunit;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Client;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using Drarotor.RetailService.Mobile.Web.Services;
using RetailServiceApi;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// The app as the browser host joins it (AddBlazorApplicationDependencies and the host's platform
/// services, as in 006's Program.cs), talking to the server stand-in started in-process on 127.0.0.1
/// with a free port and fresh seed data. The browser's localStorage is kept in a dictionary.
/// </summary>
public abstract class AppTestContext : BunitContext, IAsyncLifetime
{
    /// <summary>
    /// The page the shell shows now (the other tabs' pages stay rendered, hidden).
    /// </summary>
    public const string Shown = ".shell_page:not(.shell_page_hidden)";

    protected WebApplication Server { get; private set; }

    protected string ApiBaseAddress { get; private set; }

    protected Dictionary<string, string> LocalStorage { get; } = new();

    protected StubState ServerState => Server.Services.GetRequiredService<StubState>();

    protected IStateManager StateManager => Services.GetRequiredService<IStateManager>();

    protected INotifierService NotifierService => Services.GetRequiredService<INotifierService>();

    /// <summary>
    /// The last callbacks the pages handed the scanner and the camera, once CatchScannerAndCamera
    /// is called; a test answers for the device by calling them.
    /// </summary>
    protected Func<string, Task> Scanner { get; private set; }

    protected Func<FileItem, Task> Camera { get; private set; }

    public async Task InitializeAsync()
    {
        // Port 0: the server takes a free port as it binds, so classes started side by side never race for one.
        Server = RetailServiceApi.Program.Build("http://127.0.0.1:0");
        await Server.StartAsync();
        ApiBaseAddress = Server.Urls.First() + "/";

        JSInterop.Mode = JSRuntimeMode.Loose;
        JSInterop.AddInvocationHandler(new LocalStorageReader(LocalStorage));
        JSInterop.SetupVoid("localStorage.setItem", i => { LocalStorage[(string)i.Arguments[0]] = (string)i.Arguments[1]; return true; }).SetVoidResult();
        JSInterop.SetupVoid("localStorage.removeItem", i => LocalStorage.Remove((string)i.Arguments[0]) || true).SetVoidResult();

        Services.AddSingleton<ILogger>(NullLogger.Instance);
        Services.AddBlazorApplicationDependencies(ApiBaseAddress);
        Services.AddSingleton<IPlatformDeviceService, PlatformDeviceService>();
        Services.AddSingleton<IPlatformMediaService, PlatformMediaService>();
        Services.AddTransient<IPlatformStorageService, PlatformStorageService>();
        Services.AddSingleton<IPlatformResourceService, PlatformResourceService>();
        Services.AddSingleton<IPlatformExternalLinksService, PlatformExternalLinksService>();
    }

    /// <summary>
    /// Signs in as the seeded employee of store 4101 by store login and password, as the login page does.
    /// </summary>
    protected async Task SignInAsync(string login = "shop101", string password = "Shop101!", string cashierCode = "1234")
    {
        await StateManager.Initialize();
        var token = await StateManager.LoginByPassword(login, password, cashierCode);
        Assert.True(StateManager.IsUserAuthenticated, token?.Message);
    }

    /// <summary>
    /// Signs in and opens Work → the entry in the shell.
    /// </summary>
    protected async Task<IRenderedComponent<ShellPage>> OpenWorkAsync(string entry)
    {
        await SignInAsync();
        var shell = Render<ShellPage>();
        shell.Tap(".tab_navigation .la-tools");
        shell.Tap($"{Shown} .touch:contains('{entry}')");
        return shell;
    }

    /// <summary>
    /// Signs in by phone as the login page does, with the SMS code the server stand-in sent (the way
    /// in for an employee with no store).
    /// </summary>
    protected async Task SignInByPhoneAsync(string phone, string employeeCode)
    {
        await StateManager.Initialize();
        var sent = await new AccountClient(Services.GetRequiredService<HttpClient>())
            .GetMobileIdAuthorizeCodeAsync(new MobileIdAuthorizeCodeCommand { Phone = phone });
        var token = await StateManager.Login(sent.Guid, phone, employeeCode, ServerState.Codes.Single().Code);
        Assert.False(token.HasError, token.Message);
        Assert.True(StateManager.IsUserAuthenticated, token.Message);
    }

    protected void CatchScannerAndCamera()
    {
        NotifierService.BarcodeScanerShowed += (_, callback) => Scanner = callback;
        NotifierService.CapturePhotoShowed += (_, callback) => Camera = callback;
    }

    public new async Task DisposeAsync()
    {
        await base.DisposeAsync();
        await Server.StopAsync();
        await Server.DisposeAsync();
    }

    /// <summary>
    /// localStorage.getItem answers from the dictionary, for both the async and the in-process call.
    /// </summary>
    private sealed class LocalStorageReader : JSRuntimeInvocationHandlerBase<string>
    {
        private readonly Dictionary<string, string> _items;

        public LocalStorageReader(Dictionary<string, string> items)
            : base(i => i.Identifier == "localStorage.getItem", isCatchAllHandler: false)
        {
            _items = items;
        }

        protected override Task<string> HandleAsync(JSRuntimeInvocation invocation)
        {
            _items.TryGetValue((string)invocation.Arguments[0], out var value);
            SetResultBase(value);
            return base.HandleAsync(invocation);
        }
    }
}

/// <summary>
/// The app over an HttpClient that answers as the browser's and the phone's do: never within the
/// call that sends the request. The in-process stand-in on loopback sometimes answers at once, and a
/// page's reload after a click would then run inside the click's render batch, which no device does.
/// </summary>
public abstract class NetworkTestContext : AppTestContext, IAsyncLifetime
{
    async Task IAsyncLifetime.InitializeAsync()
    {
        await InitializeAsync();
        Services.AddSingleton(new HttpClient(new NetworkHandler()) { BaseAddress = new Uri(ApiBaseAddress) });
    }

    private sealed class NetworkHandler : DelegatingHandler
    {
        public NetworkHandler() : base(new HttpClientHandler())
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);
            await Task.Yield();
            return response;
        }
    }
}

/*
 * Root layout that initializes shared state on startup. It redirects unauthenticated users to
 * login with a return URL, and checks whether the app version requires an update before showing
 * the shell. Once the shell is shown, a background loop periodically refreshes state and reports
 * activity. Platform sleep cancels the loop, and resume restarts it. Notification clicks are
 * stored and turned into shell navigation when possible. Dispose can be triggered by the
 * platform-disposed event. It stops polling and unsubscribes every handler attached in
 * OnInitializedAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using Timer = System.Threading.Timer;

namespace Drarotor.RetailService.Mobile.Components.Shared;

/// <summary>
/// Основной макет страницы
/// </summary>
public partial class MainLayout : LayoutComponentBase, IDisposable
{
    /// <summary>
    /// Shell reference. _newNotification checks it for null before navigating.
    /// </summary>
    private ShellPage _navComponent = null!;

    private bool _isGlobalLoader;
    /// <summary>
    /// True only after an authenticated startup with no update required. It gates both the first
    /// start of polling and restarting on resume.
    /// </summary>
    private bool _isShowShellPage;

    /// <summary>
    /// Состояние
    /// </summary>
    [Inject]
    private IStateManager StateManager { get; set; } = null!;
    
    /// <summary>
    /// Навигация по сайту
    /// </summary>
    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;

    /// <summary>
    /// Сервис устройства
    /// </summary>
    [Inject]
    private IPlatformDeviceService PlatformDeviceService { get; set; } = null!;
    
    /// <summary>
    /// HTTP клиент
    /// </summary>
    [Inject]
    private HttpClient HttpClient { get; set; } = null!;

    /// <summary>
    /// Сервис оповещений
    /// </summary>
    [Inject]
    private INotifierService NotifierService { get; set; } = null!;

    /// <summary>
    /// JS runtime
    /// </summary>
    [Inject]
    private IJSRuntime JsRuntime { get; set; } = null!;

    private AccountClient _accountClient = null!;

    /// <summary>
    /// Pending notification. It is kept until it can be handled and cleared by _execNotification.
    /// </summary>
    private NotificationInfo? _notification;

    /// <summary>
    /// _timer is the running poll task and _tokenSource cancels it. _stopTimer treats a non-null
    /// _timer as the sign that polling is active.
    /// </summary>
    private Task? _timer;
    private CancellationTokenSource? _tokenSource;
    /// <summary>
    /// Stored in a field so the same delegate instance can be unsubscribed in Dispose.
    /// </summary>
    private event EventHandler _onPlatformDisposeHandler = null!;

    private bool _errorConnection;

    /// <summary>
    /// Инициализация страницы
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _accountClient = new AccountClient(HttpClient);
        _onPlatformDisposeHandler = (_, _) =>
        {
            Dispose();
        };
        StateManager.OnNewNotificationClicked += _newNotification;
        NotifierService.PlatformSleeped += _sleep;
        NotifierService.PlatformResumed += _resume;
        NotifierService.PlatformDisposed += _onPlatformDisposeHandler;
        await _initialize();
    }
    
    /// <summary>
    /// Нажат back button
    /// </summary>
    [JSInvokable]
    public void OnSendBackButtonPressed()
    {
        NotifierService.OnSendBackButtonPressed();
    }

    /// <summary>
    /// Передаёт в JS ссылку на макет для OnSendBackButtonPressed
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Runs once, on the first render. It hands JS a reference to this layout so the back
            // button can call OnSendBackButtonPressed.
            await JsRuntime.InvokeVoidAsync("BlazorExtension.registerBackButtonHandler", DotNetObjectReference.Create(this));
        }
    }

    /// <summary>
    /// Выполняет инициализацию страницы
    /// </summary>
    private async Task _initialize()
    {
        try
        {
            _errorConnection = false;
            _isGlobalLoader = true;
            await StateManager.Initialize();
            if (!StateManager.IsUserAuthenticated)
            {
                var currentUrl = new Uri(NavigationManager.Uri).PathAndQuery;
                // Already being on a login path under any of the three prefixes skips the
                // redirect, which prevents redirecting login to itself.
                if (!currentUrl.StartsWith("/retailservice/mobile/login") &&
                    !currentUrl.StartsWith("/mobile/login") &&
                    !currentUrl.StartsWith("/login"))
                {
                    // "/" becomes StateManager.DefaultPage, while a path such as "/orders?x=1" is
                    // kept. Either way, the path is URL-encoded into returnUrl and replaces the
                    // current history entry.
                    currentUrl = currentUrl == "/"
                        ? StateManager.DefaultPage
                        : currentUrl;
                    NavigationManager.NavigateTo($"login?returnUrl={System.Net.WebUtility.UrlEncode(currentUrl)}", false, true);
                }
            }
            else
            {
                // Sends the platform type and app version. A true result forces the update page. A
                // false result while on that page sends the user back to the default page.
                var isUpdateRequired = await _accountClient.IsUpdateRequiredAsync(new VersionQuery
                {
                    PlatformType = PlatformDeviceService.PlatformType,
                    Version = PlatformDeviceService.GetVersion().ToString(),
                });
                var appUpdatePage = "app-update";
                if (isUpdateRequired)
                {
                    NavigationManager.NavigateTo(appUpdatePage, false, true);
                }
                else if (NavigationManager.ToBaseRelativePath(NavigationManager.Uri) == appUpdatePage)
                {
                    NavigationManager.NavigateTo(StateManager.DefaultPage, false, true);
                }

                NotifierService.OnMainLayoutLoaded();
                // The shell appears only when no update is needed and the user is still
                // authenticated.
                _isShowShellPage = !isUpdateRequired && StateManager!.IsUserAuthenticated;
            }
        }
        catch (Exception ex)
        {
            // Any failure in state initialization or the version check shows the message and
            // leaves the shell hidden, since _isShowShellPage is never set.
            NotifierService.ShowErrorForm(ex.Message);
            _errorConnection = true;
        }
        finally
        {
            _isGlobalLoader = false;
            // The state change is rendered before polling starts or a pending notification is
            // handled.
            await InvokeAsync(StateHasChanged);
            if (_isShowShellPage)
            {
                _startTimer();
                // Handles a notification that was clicked before initialization finished.
                _execNotification();
            }
        }
    }

    /// <summary>
    /// Запоминает новое уведомление
    /// </summary>
    private void _newNotification(object? obj, NotificationInfo notification)
    {
        // If the shell reference is still null, the notification stays stored and _initialize
        // handles it once the shell is shown.
        _notification = notification;
        if (_navComponent is not null)
        {
            _execNotification();
        }
    }

    /// <summary>
    /// Выполняет навигацию по пришедшему уведомлению
    /// </summary>
    private void _execNotification()
    {
        // Without an authenticated user nothing happens, and the notification stays pending.
        if (_notification is not null && StateManager.IsUserAuthenticated)
        {
            if (_notification.Type == NotificationFieldType.Task)
            {
                // Tasks, news, contests and questionnaires open under "home" with the notification
                // id. The other kinds open under "work", and only the video-lesson kinds pass the
                // id.
                _navComponent.GoTo("home", "workerTasks", _notification.Id);
            }
            else if (_notification.Type == NotificationFieldType.News)
            {
                _navComponent.GoTo("home", "news", _notification.Id);
            }
            else if (_notification.Type == NotificationFieldType.Contest)
            {
                _navComponent.GoTo("home", "contests", _notification.Id);
            }
            else if (_notification.Type == NotificationFieldType.VideoLessonPawn)
            {
                _navComponent.GoTo("work", "videoLessonPawn", _notification.Id);
            }
            else if (_notification.Type == NotificationFieldType.VideoLessonRetail)
            {
                 _navComponent.GoTo("work", "videoLessonRetail", _notification.Id);
            }
            else if (_notification.Type == NotificationFieldType.StoreOrder)
            {
                _navComponent.GoTo("work", "storeOrders", null);
            }
            else if (_notification.Type == NotificationFieldType.ShowcaseRate)
            {
                 _navComponent.GoTo("work", "showcaseRates", null);
            }
            else if (_notification.Type == NotificationFieldType.Questionnaire)
            {
                _navComponent.GoTo("home", "questionnaires", _notification.Id);
            }
            else if (_notification.Type == NotificationFieldType.PromoMaterialRate)
            {
                _navComponent.GoTo("work", "promoMaterialRates", null);
            }
            // Cleared even when no branch matched, so an unrecognized type is dropped rather than
            // retried.
            _notification = null;
        }
    }

    /// <summary>
    /// Обрабатывает событие сна платформы
    /// </summary>
    private void _sleep(object? obj, EventArgs eventArgs)
    {
        _stopTimer();
    }

    /// <summary>
    /// Обрабатывает событие возобновления платформы
    /// </summary>
    private void _resume(object? obj, EventArgs eventArgs)
    {
        if (_isShowShellPage)
        {
            _startTimer();
        }
    }

    /// <summary>
    /// Запускает таймер
    /// </summary>
    private void _startTimer()
    {
        // Cancels any running loop before making a new token source, so repeated resumes don't
        // stack loops.
        _stopTimer();
        var tokenSource = new CancellationTokenSource();
        _tokenSource = tokenSource;
        // Runs on the thread pool. Each pass refreshes state, reports activity, and goes to login
        // if the session ended. It then waits AutoUpdateInterval.
        _timer = Task.Run(async () =>
        {
            // The loop checks its own token source, so cancelling it in _stopTimer ends this loop.
            while (!tokenSource.IsCancellationRequested)
            {
                try
                {
                    await StateManager.RefreshState();
                    await StateManager.SendLastActivity(StateManager.IsUserAuthenticated);
                    if (!StateManager.IsUserAuthenticated)
                    {
                        NavigationManager.NavigateTo("login", false, true);
                    }
                    // The delay ignores the token, so cancellation is noticed only at the next
                    // loop check after the wait.
                    await Task.Delay(StateManager.ClientServerConfig.AutoUpdateInterval);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch
                {
                    // Any other error waits the same interval and tries again, so a failed request
                    // doesn't end polling.
                    await Task.Delay(StateManager.ClientServerConfig.AutoUpdateInterval);
                }
            }
        });
    }

    /// <summary>
    /// Останавливает таймер
    /// </summary>
    private async void _stopTimer()
    {
        // Because the method is async void, callers continue without waiting. Errors from the
        // activity report are discarded by the empty catch.
        try
        {
            if (_timer is not null)
            {
                // The fields are cleared before the await, so a following _startTimer sees no
                // active loop.
                _tokenSource?.Cancel();
                _tokenSource = null;
                _timer = null;
                // Reports the user as inactive once polling stops.
                await StateManager.SendLastActivity(false);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Освобождает ресурсы
    /// </summary>
    public void Dispose()
    {
        _stopTimer();
        StateManager.OnNewNotificationClicked -= _newNotification;
        NotifierService.PlatformSleeped -= _sleep;
        NotifierService.PlatformResumed -= _resume;
        NotifierService.PlatformDisposed -= _onPlatformDisposeHandler;
    }
}

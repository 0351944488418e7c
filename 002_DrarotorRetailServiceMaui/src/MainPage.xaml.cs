/*
 * Main MAUI page. It hosts the Blazor web view, an in-app view for external links, and a camera
 * barcode scanner overlay built in code, and it decides where a back press goes. Platform services
 * drive it through events: the notifier requests a back press, and the external-links service
 * opens and closes links. ShowZxing slides the scanner in, and HideZxing takes it down, leaving
 * the scanned text in Result and setting HasResult. The constructor subscribes to the events, and
 * Dispose detaches each of them, including the process-wide handlers that report and log unhandled
 * exceptions.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using AndroidX.Activity;
using Camera.MAUI;
using Microsoft.Extensions.Logging;
using Drarotor.RetailService.Maui.Components;
using Drarotor.RetailService.Maui.Platforms.Droid;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;
using Object = Java.Lang.Object;
using ZXingHelper = Camera.MAUI.ZXingHelper;

namespace Drarotor.RetailService.Maui;

public partial class MainPage : ContentPage, IDisposable
{
    private readonly IPlatformExternalLinksService _platformExternalLinksService;

    private INotifierService _notifierService;
    private IStateManager _stateManager;
    private ILogger _logger;

    private ScanerView _zXingContainer;
    /// <summary>
    /// RGB components of the colour painted behind the web view in _blazorWebViewInitialized.
    /// </summary>
    private (int r, int g, int b) _background = (255, 77, 79);

    /// <summary>
    /// Volatile, so other threads see fresh values without locks. HideZxing writes Result before
    /// HasResult, so a reader that checks HasResult first and sees true also sees the matching
    /// Result, which is null when the scanner was closed without a scan.
    /// </summary>
    public volatile bool HasResult = false;
    public volatile string Result = null;

    public MainPage(
        INotifierService notifierService,
        IStateManager stateManager,
        ILogger logger,
        IPlatformExternalLinksService platformExternalLinksService
    )
    {
        InitializeComponent();

        webView.BlazorWebViewInitializing += _blazorWebViewInitializing;
        webView.BlazorWebViewInitialized += _blazorWebViewInitialized;
        webView.UrlLoading += _blazorUrlLoading;

        _notifierService = notifierService;
        _stateManager = stateManager;
        _logger = logger;
        _platformExternalLinksService = platformExternalLinksService;

        _notifierService.SendBackButtonPressed += _notifierService_SendBackButtonPressed;
        _platformExternalLinksService.OnOpenUrl += _platformExternalLinksService_OnOpenUrl;
        _platformExternalLinksService.OnCloseView += _platformExternalLinksService_OnCloseView;

        AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
        TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;

        // The scanner overlay is built once, starts hidden and sits in _container beside the other
        // views; its close button ends a scan with no result.
        if (_zXingContainer is null)
        {
            _zXingContainer = new ScanerView
            {
                IsVisible = false,
            };
            _zXingContainer.CloseButton.Clicked += ZXingCloseButton_Clicked;
            _container.Children.Add(_zXingContainer);
        }
    }

    private void _platformExternalLinksService_OnCloseView(object sender, EventArgs e)
    {
        _externalLinksView.CloseView();
    }

    private void _platformExternalLinksService_OnOpenUrl(object sender, ExternalLink e)
    {
        _externalLinksView.OpenUrl(e);
    }

    private void _blazorUrlLoading(object sender, Microsoft.AspNetCore.Components.WebView.UrlLoadingEventArgs e)
    {
        // Pages on this one host open in the system browser instead of inside the Blazor web view.
        if (e.Url.Host == "access.multifactor.ru")
        {
            e.UrlLoadingStrategy = Microsoft.AspNetCore.Components.WebView.UrlLoadingStrategy.OpenExternally;
        }
    }

    private void _blazorWebViewInitializing(object sender,
        Microsoft.AspNetCore.Components.WebView.BlazorWebViewInitializingEventArgs e)
    {
    }

    /// <summary>
    /// Runs once the native Android WebView exists. It sets the backdrop colour, enables
    /// JavaScript, file access and media playback without a user gesture, and turns off the
    /// over-scroll effect.
    /// </summary>
    private void _blazorWebViewInitialized(object sender,
        Microsoft.AspNetCore.Components.WebView.BlazorWebViewInitializedEventArgs e)
    {
        e.WebView.SetBackgroundColor(global::Android.Graphics.Color.Rgb(_background.r, _background.b, _background.g));

        global::Android.Content.Context? context = e.WebView.Context;
        global::AndroidX.Activity.ComponentActivity? componentActivity = context == null
            ? null
            : global::Microsoft.Maui.Platform.ContextExtensions.GetActivity(context) as global::AndroidX.Activity
                .ComponentActivity;
        // The permission-managing chrome client needs a ComponentActivity, so the page fails with
        // an exception if the web view's context does not resolve to one.
        if (componentActivity == null)
        {
            throw new global::System.InvalidOperationException(
                "The permission-managing WebChromeClient requires that the current activity be a 'ComponentActivity'.");
        }

        WebSettings? settings = e.WebView.Settings;
        settings.JavaScriptEnabled = true;
        settings.AllowFileAccess = true;
        settings.MediaPlaybackRequiresUserGesture = false;
        // On Android 8.0 and later, the web view's existing chrome client is passed into the
        // permission-managing one together with the activity, instead of being dropped.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {
            e.WebView.SetWebChromeClient(
                new PermissionManagingBlazorWebChromeClient(e.WebView.WebChromeClient, componentActivity));
        }

        e.WebView.OverScrollMode = OverScrollMode.Never;
    }

    private void _contentPage_Appearing(object sender, EventArgs e)
    {
    }

    private void _notifierService_SendBackButtonPressed(object sender, EventArgs e)
    {
        SendBackButtonPressed();
    }

    /// <summary>
    /// A back press reported by the web app goes to the activity as if the back button had been
    /// pressed, so it takes the same path as the hardware button.
    /// </summary>
    private void SendBackButtonPressed()
    {
        // Dispatch moves the call onto the UI thread, since the notifier's event may be raised
        // from any thread.
        Dispatcher.Dispatch(() =>
            (Microsoft.Maui.ApplicationModel.Platform.CurrentActivity as ComponentActivity)?.OnBackPressedDispatcher
            .OnBackPressed());
    }

    /// <summary>
    /// The first TranslateTo runs while the overlay is still hidden; the overlay then starts 150
    /// units low and slides up over 250 ms. If HideZxing ran during those awaits, for example from
    /// the close or back button, HasResult is already true and the camera is not started.
    /// </summary>
    public async void ShowZxing()
    {
        HasResult = false;
        Result = null;

        await _zXingContainer.TranslateTo(0, 0, 250);
        _zXingContainer.IsVisible = true;
        _zXingContainer.TranslationY = 150;
        await _zXingContainer.TranslateTo(0, 0, 250);
        if (HasResult)
        {
            return;
        }
        _zXingContainer.Show();
        // The handler is attached only after Show, and HideZxing detaches it, so detections reach
        // this page only while the overlay is open.
        _zXingContainer.CameraView.BarcodeDetected += ZXingScannerView_BarcodeDetected;

        _blazorView.IsVisible = false;
    }

    private void ZXingScannerView_BarcodeDetected(object sender, ZXingHelper.BarcodeEventArgs args)
    {
        // The non-empty texts of all codes in one detection are joined with slashes: results "A1"
        // and "B2" give "A1/B2".
        string code = string.Join("/", args.Result?.Where(r => !string.IsNullOrEmpty(r.Text)).Select(r => r.Text));

        // Vibration follows the employee's setting and happens on each detection event, even one
        // whose joined text turns out empty.
        if (_stateManager.Employee.CustomSettings.ScanerWithVibration)
        {
            Microsoft.Maui.Devices.Vibration.Vibrate(TimeSpan.FromMilliseconds(50));
        }

        if (!string.IsNullOrEmpty(code))
        {
            // Hiding is dispatched to the UI thread because the detection event may arrive on
            // another thread. An empty code keeps the scanner open.
            Dispatcher.Dispatch(() => HideZxing(code));
        }
    }

    private void ZXingCloseButton_Clicked(object sender, EventArgs e)
    {
        HideZxing(null);
    }

    /// <summary>
    /// Order of precedence: an open scanner closes with no result, then the external-links view
    /// steps back, and only after that does the notifier decide. Returning true means the press was
    /// handled and the page stays.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (_zXingContainer is not null && _zXingContainer.IsVisible)
        {
            HideZxing(null);
            return true;
        }

        if (_externalLinksView.IsVisible)
        {
            _externalLinksView.TryGoBack();
            return true;
        }

        return _notifierService.OnPlatformGoBackClicked();
    }

    private void HideZxing(string result)
    {
        // Result is written before HasResult so a reader that sees HasResult also sees the value.
        // The Blazor view then reappears 150 units low and slides up over 250 ms, and that
        // animation is not awaited.
        Result = result;
        HasResult = true;

        _zXingContainer.IsVisible = false;
        _zXingContainer.CameraView.BarcodeDetected -= ZXingScannerView_BarcodeDetected;
        _zXingContainer.Hide();

        _blazorView.IsVisible = true;
        _blazorView.TranslationY = 150;
        _ = _blazorView.TranslateTo(0, 0, 250);
    }

    public void Dispose()
    {
        // Detaches every handler the constructor attached, including the process-wide exception
        // handlers that would otherwise keep this page referenced and keep reporting through it.
        webView.BlazorWebViewInitializing -= _blazorWebViewInitializing;
        webView.BlazorWebViewInitialized -= _blazorWebViewInitialized;
        webView.UrlLoading -= _blazorUrlLoading;

        _notifierService.SendBackButtonPressed -= _notifierService_SendBackButtonPressed;
        _platformExternalLinksService.OnOpenUrl -= _platformExternalLinksService_OnOpenUrl;
        _platformExternalLinksService.OnCloseView -= _platformExternalLinksService_OnCloseView;

        AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
        TaskScheduler.UnobservedTaskException -= TaskSchedulerOnUnobservedTaskException;

        if (_zXingContainer is not null)
        {
            _zXingContainer.CloseButton.Clicked -= ZXingCloseButton_Clicked;
            _container.Children.Remove(_zXingContainer);
        }
    }

    #region UnhandledException

    private void TaskSchedulerOnUnobservedTaskException(object sender,
        UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
    {
        AggregateException exception = unobservedTaskExceptionEventArgs.Exception;
        // Each handler wraps the exception in one whose message names the event that caught it, so
        // the report shows which hook fired.
        Exception exp = new Exception("TaskSchedulerOnUnobservedTaskException", exception);
        LogUnhandledException(exp);
    }

    private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
    {
        Exception? exception = unhandledExceptionEventArgs.ExceptionObject as Exception;
        Exception exp = new Exception("CurrentDomainOnUnhandledException", exception);
        LogUnhandledException(exp);
    }

    internal void LogUnhandledException(Exception exception)
    {
        // Reporting and logging sit in separate try blocks with empty catches, so a failure in one
        // does not skip the other and nothing is thrown from inside an exception handler.
        try
        {
            _stateManager.SendUnhandleError(exception);
        }
        catch
        {
        }

        try
        {
            const string errorMessage = "Error: Unhandled Exception\r\n";
            _logger.Log(LogLevel.Error, errorMessage + exception);
        }
        catch
        {
        }
    }

    #endregion
}

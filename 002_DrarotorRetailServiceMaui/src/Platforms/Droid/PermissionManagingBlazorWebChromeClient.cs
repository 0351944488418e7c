using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using AndroidX.Activity;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Core.Content;
using WebView = Android.Webkit.WebView;

namespace Drarotor.RetailService.Maui.Platforms.Droid;

/// <summary>
/// Wraps the Blazor web view's own chrome client: new windows and file choosers still go to it,
/// while a page's request for the camera is first put to Android as the runtime permission.
/// </summary>
public class PermissionManagingBlazorWebChromeClient : WebChromeClient, IActivityResultCallback
{
    private readonly WebChromeClient _blazorWebChromeClient;
    private readonly ComponentActivity _activity;
    /// <summary>
    /// Registered at construction, because an activity accepts registrations only before it has
    /// started.
    /// </summary>
    private readonly ActivityResultLauncher _requestPermissionLauncher;
    private PermissionRequest _pendingRequest;

    public PermissionManagingBlazorWebChromeClient(WebChromeClient blazorWebChromeClient, ComponentActivity activity)
    {
        _blazorWebChromeClient = blazorWebChromeClient;
        _activity = activity;
        _requestPermissionLauncher =
            activity.RegisterForActivityResult(new ActivityResultContracts.RequestPermission(), this);
    }

    public override bool OnCreateWindow(WebView view, bool isDialog, bool isUserGesture, Message resultMsg) =>
        _blazorWebChromeClient.OnCreateWindow(view, isDialog, isUserGesture, resultMsg);

    public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback,
        FileChooserParams fileChooserParams) =>
        _blazorWebChromeClient.OnShowFileChooser(webView, filePathCallback, fileChooserParams);

    /// <summary>
    /// Only the camera is asked for; a request without it is denied.
    /// </summary>
    public override void OnPermissionRequest(PermissionRequest request)
    {
        if (!request.GetResources().Contains(PermissionRequest.ResourceVideoCapture))
        {
            request.Deny();
            return;
        }

        _pendingRequest = request;
        _requestPermissionLauncher.Launch(Android.Manifest.Permission.Camera);
    }

    public void OnActivityResult(Java.Lang.Object result)
    {
        PermissionRequest request = _pendingRequest;
        _pendingRequest = null;

        if (ContextCompat.CheckSelfPermission(_activity, Android.Manifest.Permission.Camera) == Permission.Granted)
        {
            request?.Grant([PermissionRequest.ResourceVideoCapture]);
        }
        else
        {
            request?.Deny();
        }
    }
}

/*
 * Android application entry point; the runtime needs the JNI handle constructor, and the MAUI app
 * itself is built by MauiProgram.CreateMauiApp.
 */
using Android.App;
using Android.Runtime;
using Drarotor.RetailService.Mobile.Domain;

namespace Drarotor.RetailService.Maui;

[Application(UsesCleartextTraffic = false)]
public class MainApplication : MauiApplication
{
    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}

using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Maui;

/// <summary>
/// Shows the single MainPage and passes the platform's sleep and resume on to the notifier, whose
/// events stop and restart the web app's refresh timer.
/// </summary>
public class App : Application
{
    private readonly MainPage _mainPage;
    private readonly INotifierService _notifierService;

    public App(MainPage mainPage, INotifierService notifierService)
    {
        _mainPage = mainPage;
        _notifierService = notifierService;
    }

    protected override Window CreateWindow(IActivationState activationState) => new Window(_mainPage);

    protected override void OnSleep() => _notifierService.OnPlatformSleeped();

    protected override void OnResume() => _notifierService.OnPlatformResumed();
}

/*
 * Drives the profile tab's forms and pop-ups from two enum fields: _openForm sets _formType and
 * opens the shared bottom form, and _openPopUp sets _popUpType and opens the pop-up. The settings,
 * logs and block actions each call the employee API with the employee and shop codes, collect
 * errors in _formErrors and show _isLoad while the call runs. The page re-renders on each
 * state-change notification, so employee data read through StateManager stays current; the
 * subscription made in OnInitialized is removed in Dispose.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;
using Drarotor.RetailService.Mobile.Domain.Employee;

namespace Drarotor.RetailService.Mobile.Components.Pages.Profile;

/// <summary>
/// Profile tab root: the employee's card and bonus balance, and entries for bonus history, promo
/// code, bonus shop, account credentials, settings, sending logs, blocking the account and logout.
/// Each entry with a form opens the bottom form of its ProfileFormType.
/// </summary>
public partial class Index : ShellNavigationPageBase
{
    [Inject] private EmployeeClient EmployeeClient { get; set; } = null!;
    [Inject] private IPlatformStorageService PlatformStorageService { get; set; } = null!;
    [Inject] private IPlatformResourceService PlatformResourceService { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;

    /// <summary>
    /// Read live from StateManager on every access, so a state refresh changes what the page shows.
    /// </summary>
    private Employee _employee => StateManager.Employee;
    private Dictionary<string, List<string>> _formErrors;
    private ProfileFormType _formType;
    private ProfilePopUpType _popUpType;
    /// <summary>
    /// Working copy edited by the settings form; only _saveSettings sends it.
    /// </summary>
    private EmployeeSettings _settings = new();
    /// <summary>
    /// Remaining wait shown by the pop-up when logs were sent too recently.
    /// </summary>
    private TimeSpan _timeUntilNextSendLogs;
    private bool _isLoad;

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // The promo code and the employee data arrive with the periodic state refresh.
        NotifierService.StateHasChenges += _onStateHasChanges;
    }

    /// <summary>
    /// async void because it is an event handler; InvokeAsync runs the re-render on the renderer's
    /// context, as the notifier may raise the event from elsewhere.
    /// </summary>
    private async void _onStateHasChanges(object sender, EventArgs e)
    {
        await InvokeAsync(StateHasChanged);
    }

    private void _openForm(ProfileFormType formType)
    {
        _formType = formType;
        // Errors from a previous form are dropped so they don't show on the new one.
        _formErrors = null;
        if (formType == ProfileFormType.Settings)
        {
            // The three flags are copied, so toggling them in the form leaves the employee's own
            // settings untouched until saved; an employee without settings starts from defaults.
            var current = _employee?.CustomSettings ?? new EmployeeSettings();
            _settings = new EmployeeSettings
            {
                UseWebCamera = current.UseWebCamera,
                UseWebScaner = current.UseWebScaner,
                ScanerWithVibration = current.ScanerWithVibration
            };
        }
        OpenForm();
    }

    private void _openPopUp(ProfilePopUpType popUpType)
    {
        _popUpType = popUpType;
        OpenPopUpForm();
    }

    private async Task _saveSettings()
    {
        _isLoad = true;
        var response = await StateManager.ExecApi(() => EmployeeClient.UpdateSettingsAsync(new UpdateSettingsEmployeeCommand
        {
            Settings = _settings,
            DeviceId = PlatformDeviceService.GetDeviceGuid(),
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }));
        var success = false;
        // success stays false unless HandleResponse runs the callback; in that case the form stays
        // open.
        response.HandleResponse(ref _formErrors, () => success = true);

        if (success)
        {
            // The saved settings come back with the employee profile.
            await StateManager.RefreshState();
            CloseForm();
        }
        _isLoad = false;
    }

    private async Task _sendLogs()
    {
        DateTime lastSendLogsDatetime = await PlatformStorageService.GetItem<DateTime>("lastSendLogsDatetime");
        // Remaining wait = last sending + configured interval − now, by the device clock.
        TimeSpan timeUntilNextSendLogs = lastSendLogsDatetime + StateManager.ClientServerConfig.SendLogsInterval - DateTime.Now;

        // With a one-hour interval and a last sending 20 minutes ago, 40 minutes remain: the form
        // closes and the interval pop-up shows that wait instead of sending.
        if (timeUntilNextSendLogs > TimeSpan.Zero)
        {
            _timeUntilNextSendLogs = timeUntilNextSendLogs;
            CloseForm();
            _openPopUp(ProfilePopUpType.FailedToSendLogsDueToTimeInterval);
            return;
        }

        _isLoad = true;
        // The whole log file is read into memory and sent as one byte array.
        var fileBytes = await PlatformResourceService.GetLogFileByteArray();
        var response = await StateManager.ExecApi(() => EmployeeClient.SendLogsAsync(new SendLogsCommand
        {
            LogFile = new LogFile { fileBytes = fileBytes },
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }));
        var success = false;
        response.HandleResponse(ref _formErrors, () => success = true);
        _isLoad = false;

        if (success)
        {
            // The time is stored only after a successful sending, so a failed attempt doesn't
            // start a new interval.
            await PlatformStorageService.SetItem("lastSendLogsDatetime", DateTime.Now);
            CloseForm();
            _openPopUp(ProfilePopUpType.SuccessfulSending);
        }
    }

    private async Task _blockEmployee()
    {
        _isLoad = true;
        var response = await StateManager.ExecApi(() => EmployeeClient.BlockEmployeeAsync(new BlockEmployeeCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }));
        var success = false;
        response.HandleResponse(ref _formErrors, () => success = true);
        _isLoad = false;

        // A blocked account can't go on working, so the session ends here.
        if (success)
        {
            CloseForm();
            await _logout();
        }
    }

    private async Task _logout()
    {
        await StateManager.Logout();
        // replace: true puts the login page in place of the current history entry, so going back
        // doesn't return to the profile.
        NavigationManager.NavigateTo("login", false, true);
    }

    public override void Dispose()
    {
        // Pairs with the subscription in OnInitialized; without it the notifier would keep calling
        // a disposed page.
        NotifierService.StateHasChenges -= _onStateHasChanges;
        base.Dispose();
    }
}

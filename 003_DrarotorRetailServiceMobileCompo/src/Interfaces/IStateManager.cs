/*
 * Declares the app's session and shared state: login and logout, the current employee and shop, UI
 * flags for the scanner, photo capture and global loader, and wrappers for running API calls.
 * ExecApi<T> returns an ApiProxyResponse whose IsSuccess is separate from the response item's own
 * success, and callers check both.
 */
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Employees;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using Drarotor.RetailService.Mobile.Domain.Employee;

namespace Drarotor.RetailService.Mobile.Components.Interfaces;

/// <summary>
/// The event argument carries an IsGoBack flag that handlers can set.
/// </summary>
public class PlatformGoBackClickedArgs
{
    public bool IsGoBack { get; set; }
}

public interface IStateManager : IDisposable
{
    event EventHandler<NotificationInfo> OnNewNotificationClicked;

    /// <summary>
    /// This is a default interface member, so an implementer that does not override it returns an
    /// empty string when called through the interface.
    /// </summary>
    public string DefaultPage => "";

    bool IsFirstLogin { get; set; }

    Task Initialize();

    Task<UserToken> Login(string guid, string phone, string employeeCode, string code);

    Task Logout();

    event EventHandler OnSbpPaySuccess;

    Employee Employee { get; }

    ClientServerConfig ClientServerConfig { get; }

    bool IsUserAuthenticated { get; }

    bool BarcodeShowed { get; set; }

    bool CapturePhotoShowed { get; set; }

    bool WebCameraIsSupported { get; }

    bool IsGlobalLoaderRunning { get; set; }

    string GetShopCode();

    string GetShopCity();

    string GetEmployeeCode();

    string GetActualShopCode();

    int? GetEmployeeId { get; }

    Task<UserToken> LoginByPassword(string login, string password, string employeeInfo);

    Task RefreshState();
    bool IsEmployeeInGroup(IEnumerable<EmployeeGroupType> groups);

    bool IsEmployeeInTimeSheetTable();

    Task<ApiProxyResponse<T>> ExecApi<T>(Func<Task<T>> func);

    Task ExecApi(Func<Task> func);

    void SendUnhandleError(Exception exception);

    Task SendLastActivity(bool isActive);

    void OnSbpPaySuccessEvent();
}

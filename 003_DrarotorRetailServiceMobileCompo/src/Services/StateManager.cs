/*
 * Holds the mobile app's session state: the access token kept in platform storage, the
 * authenticated employee id and profile, and the client/server config. Initialize loads config and
 * the stored token, puts the token on the shared HttpClient, resolves the current user, then loads
 * the profile and registers the device and the notification handler. Login and LoginByPassword
 * obtain and store a token, then rerun that same initialization, while Logout clears it all and
 * unsubscribes through Dispose. ExecApi wraps API calls so that exceptions are logged, shown
 * through the notifier and returned as an unsuccessful response rather than thrown, with 401/403
 * also redirecting to login.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System.Net.Http.Headers;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Employees;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using Drarotor.RetailService.Mobile.Domain.Employee;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using Drarotor.RetailService.Mobile.Domain.Promocodes;

namespace Drarotor.RetailService.Mobile.Components.Services;


public class StateManager : IStateManager, IDisposable
{
    private readonly IPlatformStorageService _localStorageService;
    private readonly HttpClient _httpClient;
    private readonly IPlatformDeviceService _platformDeviceService;
    private readonly INotifierService _notifierService;
    private readonly NavigationManager _navigationManager;
    private readonly ILogger _logger;
    /// <summary>
    /// Set only from the result of GetAuthenticatedUserAsync and cleared by Logout.
    /// IsUserAuthenticated depends on this alone, and _updateEmployeeInfo reads .Value, so it must
    /// be set before that method runs.
    /// </summary>
    private int? _employeeId;
    /// <summary>
    /// AccountClient and RtomClient are built on the injected HttpClient, so the Authorization
    /// header placed on its DefaultRequestHeaders applies to every request they send.
    /// </summary>
    private AccountClient _accountClient;
    private RtomClient _rtomClient;
    private EmployeeClient _employeeClient;

    /// <summary>
    /// Both token parts are stored under keys taken from nameof of these fields, so renaming a
    /// field changes its storage key and a saved session would no longer be found.
    /// </summary>
    private string _accessTokenScheme;
    private string _accessToken;

    public event EventHandler<NotificationInfo> OnNewNotificationClicked;
    public event EventHandler OnSbpPaySuccess;

    public Employee Employee { get; private set; }
    public ClientServerConfig ClientServerConfig { get; private set; }
    public bool BarcodeShowed { get; set; }
    public bool CapturePhotoShowed { get; set; }
    /// <summary>
    /// Флаг поддерживается ли платформой сканер штрихкодов
    /// </summary>
    public bool WebCameraIsSupported { get; private set; }
    public bool IsUserAuthenticated => _employeeId.HasValue;
    /// <summary>
    /// Флаг запущен ли виджет глобального индикатора выполнения процесса
    /// </summary>
    public bool IsGlobalLoaderRunning { get; set; }

    public bool IsFirstLogin { get; set; }

    /// <summary>
    /// Идентификатор авторизованного сотрудника
    /// </summary>
    public int? GetEmployeeId => _employeeId;

    #region конструкторы
    public StateManager(IPlatformStorageService localStorageService,
                        HttpClient httpClient,
                        IPlatformDeviceService platformDeviceService,
                        INotifierService notifierService,
                        NavigationManager navigationManager,
                        EmployeeClient employeeClient,
                        ILogger logger)
    {
        _localStorageService = localStorageService;
        _httpClient = httpClient;
        _platformDeviceService = platformDeviceService;
        _notifierService = notifierService;
        _navigationManager = navigationManager;
        _logger = logger;
        _accountClient = new AccountClient(_httpClient);
        _rtomClient = new RtomClient(_httpClient);
        // Starts as an empty config so readers never get null before the first fetch; a failed
        // fetch keeps whatever value is already here.
        ClientServerConfig = new ClientServerConfig();
        _employeeClient = employeeClient;
    }
    #endregion

    /// <summary>
    /// Метод для первичной инициализации параметров, после создания StateManager через DI
    /// </summary>
    public Task Initialize() => _initialize();

    private async Task _initialize()
    {
        // The config request is sent before this method applies the stored token to the header.
        await _updateConfigAsync();
        await _readToken();
        // Any non-Android platform counts as supported; on Android only major versions above 7 do,
        // e.g. 7.1 gives false and 8.0 gives true.
        this.WebCameraIsSupported = _platformDeviceService.PlatformType != PlatformType.Android ||
                                    _platformDeviceService.Version.Major > 7;

        // Without a complete stored token, initialization ends here: the user stays
        // unauthenticated and the header is left as it is.
        if (string.IsNullOrWhiteSpace(_accessTokenScheme) || string.IsNullOrWhiteSpace(_accessToken))
        {
            return;
        }
        else
        {
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(_accessTokenScheme, _accessToken);
        }

        try
        {
            // Called directly rather than through ExecApi, so a failure is only logged, with no
            // error form or redirect, and _employeeId keeps its previous value.
            var employee = await _accountClient.GetAuthenticatedUserAsync();
            _employeeId = employee?.Id;
        }
        catch(Exception ex)
        {
            _logger.LogError(ex.ToString());
        }
        

        if (_employeeId.HasValue)
        {
            await _updateEmployeeInfo();
            // Device registration and the notification subscription happen only once a profile
            // with an employee code has loaded.
            if (Employee?.EmployeeCode != null)
            {
                await _sendAuthorizationInfo(Employee.EmployeeCode);
                _platformDeviceService.AddNewNotificationClicked(_app_NewNotificationClicked);
            }
        }
    }

    /// <summary>
    /// On failure the returned response has IsSuccess false and Item set to default(T), which is
    /// null for reference types.
    /// </summary>
    public async Task<ApiProxyResponse<T>> ExecApi<T>(Func<Task<T>> func)
    {
        return await _execApi(func);
    }

    public async Task ExecApi(Func<Task> func)
    {
        await _execApi(func);
    }

    private async Task<ApiProxyResponse<T>> _execApi<T>(Func<Task<T>> func)
    {
        try
        {
            var result = await func();
            return new ApiProxyResponse<T>(result, true);
        }
        catch (OperationCanceledException)
        {
            // Cancellation yields a failed response silently, with no log entry and no error form.
            return new ApiProxyResponse<T>(await Task.FromResult<T>(default), false);
        }
        catch (ApiException ex)
        {
            // ApiException is caught before the general case so its HTTP status code can be
            // inspected.
            _handleApiException(ex);
            return new ApiProxyResponse<T>(await Task.FromResult<T>(default), false);
        }
        catch (Exception ex)
        {
            _handleException(ex);
            return new ApiProxyResponse<T>(await Task.FromResult<T>(default), false);
        }
    }

    /// <summary>
    /// This overload has no cancellation branch, so an OperationCanceledException reaches
    /// _handleException and shows an error form.
    /// </summary>
    private async Task _execApi(Func<Task> func)
    {
        try
        {
            await func();
        }
        catch (ApiException ex)
        {
            _handleApiException(ex);
        }
        catch (Exception ex)
        {
            _handleException(ex);
        }
    }

    private void _handleApiException(ApiException ex)
    {
        _logger.LogError($"Error: Api Exception\r\n{ex.ToString()}");
        // Both 401 and 403 show the message and then go to the login page, replacing the current
        // history entry so Back does not return to the rejected page.
        if (ex.StatusCode == 401 ||
            ex.StatusCode == 403)
        {
            _notifierService.ShowErrorForm(ex.Message);
            _navigationManager.NavigateTo("login", false, true);
        }
        else
        {
            _notifierService.ShowErrorForm(ex.Message);
        }
    }

    private void _handleException(Exception ex)
    {
        _logger.LogError($"Error: Exception\r\n{ex.ToString()}");
        _notifierService.ShowErrorForm(ex.Message);
    }

    /// <summary>
    /// Forwards platform notification clicks to OnNewNotificationClicked subscribers, with this
    /// StateManager as sender.
    /// </summary>
    private void _app_NewNotificationClicked(object? sender, NotificationInfo notification)
    {
        OnNewNotificationClicked?.Invoke(this, notification);
    }

    /// <summary>
    /// Lets other components raise OnSbpPaySuccess; StateManager only relays it.
    /// </summary>
    public void OnSbpPaySuccessEvent()
    {
        OnSbpPaySuccess?.Invoke(this, EventArgs.Empty);
    }

    public async Task<UserToken> Login(string guid, string phone, string employeeCode, string code)
    {
        try
        {
            //сброс прежней авторизации, т.к. при входе по другому аккаунту пользователя выше перестают работать инфо-блок и уведомления
            await Logout();

            // When the call fails, response.Item is null and that null is what this method
            // returns.
            var response = await ExecApi(() => _accountClient.GetMobileIdTokenAsync(new MobileIdGetTokenCommand
            {
                Guid = guid,
                Phone = phone,
                EmployeeCode = employeeCode,
                Code = code,
                RememberMe = true
            }));

            if (response.IsSuccess && !response.Item.HasError)
            {
                await _setToken(response.Item.AccessTokenScheme, response.Item.AccessToken);
                // The header is set only when both token parts are non-blank.
                if (!string.IsNullOrWhiteSpace(_accessTokenScheme) && !string.IsNullOrWhiteSpace(_accessToken))
                {
                    _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(_accessTokenScheme, _accessToken);
                }
                await _sendAuthorizationInfo(employeeCode, phone);
                // _initialize reads the token back from storage, resolves the user and loads the
                // profile; the device info is sent here with the phone and again inside
                // _initialize without it.
                await _initialize();
            }

            return response.Item;
        }
        catch (Exception ex)
        {
            // Any exception outside ExecApi gives a token object carrying only the message.
            return new UserToken
            {
                Message = ex.Message
            };
        }
    }

    /// <summary>
    /// Unlike Login, this does not call Logout first, and it sets the header without checking the
    /// token parts for blanks.
    /// </summary>
    public async Task<UserToken> LoginByPassword(string login, string password, string employeeLogin)
    {
        try
        {
            var response = await ExecApi(() => _accountClient.GetTokenByPasswordAsync(new GetTokenByPasswordQuery
            {
                Login = login,
                Password = password,
                EmployeeLogin = employeeLogin,
                RememberMe = true
            }));

            if (response.IsSuccess && !response.Item.HasError)
            {
                await _setToken(response.Item.AccessTokenScheme, response.Item.AccessToken);

                _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(_accessTokenScheme, _accessToken);

                // The user is fetched here to obtain the employee code for device registration; if
                // the call fails, Item is null and a null code is sent.
                var employee = (await ExecApi(() => _accountClient.GetAuthenticatedUserAsync()))?.Item;
                await _sendAuthorizationInfo(employee?.EmployeeCode);
                await _initialize();
            }

            return response.Item;
        }
        catch (Exception ex)
        {
            return new UserToken
            {
                Message = ex.Message
            };
        }
    }

    /// <summary>
    /// Метод отправки на сервер неперехваченной ошибки
    /// </summary>
    /// <param name="e"></param>
    public void SendUnhandleError(Exception e)
    {
        try
        {
            // Values may be null or empty: GetEmployeeCode is null and GetShopCode empty when no
            // profile is loaded.
            var info = new Dictionary<string, string>() {
                {"Type", e.GetType().ToString() },
                {"Message", e.Message },
                {"StackTrace", e.StackTrace },
                {"EmployeeCode", GetEmployeeCode() },
                {"StoreConsCode", GetShopCode() },
                {"AppVersion", _platformDeviceService.GetVersion().ToString()},
                {"Platform", _platformDeviceService.PlatformType.ToString()}
            };

            // The send starts without being awaited, so the method returns at once, and the catch
            // below covers only errors raised while building the info or starting the call.
            _employeeClient.SendUnhandleErrorAsync(new SendUnhandleErrorCommand()
            {
                Info = info
            });
        }
        catch (Exception)
        {
            
        }
    }

    public async Task Logout()
    {
        // Local state and the stored token are cleared first, but the header is cleared only after
        // the server logout call, so that request still carries the old token.
        Employee = null;
        _employeeId = null;

        await _clearToken();
        await ExecApi(() => _accountClient.LogoutAsync());

        // Clear removes every default header, not only Authorization.
        _httpClient.DefaultRequestHeaders.Clear();

        // Dispose here only unsubscribes from notifications and signals the notifier; the object
        // stays in use for the next login.
        Dispose();
    }

    public async Task SendLastActivity(bool isActive)
    {
        await _sendLastActivity(isActive);
    }

    public async Task RefreshState()
    {
        try
        {
            // If no user is authenticated, _updateEmployeeInfo throws on _employeeId.Value and the
            // empty catch ends the refresh silently.
            await _updateConfigAsync();
            await _updateEmployeeInfo();

            // The promocode loads in the background and triggers a second state-change
            // notification when it arrives; exceptions there are not seen by this catch.
            _ = Task.Run(async () =>
            {
                await _updatePromocodeInfo();
                _notifierService.OnStateHasChanges();
            });

            _notifierService.OnStateHasChanges();
        }
        catch (Exception)
        {

        }
    }

    private async Task _updateConfigAsync()
    {
        var configResult = await ExecApi(() => _accountClient.GetClientServerConfigAsync());
        // The config is replaced only when both the call and the payload report success.
        if (configResult.IsSuccess && configResult.Item.IsSuccess)
        {
            this.ClientServerConfig = configResult.Item;
        }
    }

    public async Task _sendLastActivity(bool isActive)
    { 
        // Skipped entirely when no user is authenticated.
        if(!IsUserAuthenticated)
        {
            return;
        }

        try
        {
            // Any error, including a null Employee when the profile has not loaded, is swallowed.
            await _employeeClient.UpdateLastActivityAsync(new UpdateLastActivityCommand()
            {
                IsActive = isActive,
                DeviceId = _platformDeviceService.GetDeviceGuid(),
                EmployeeCode = GetEmployeeCode(),
                MobilePhone = Employee.Phone
            });
        }
        catch (Exception)
        {
        }

        return;
    }

    /// <summary>
    /// Метод отправляет на сервер информацию об устройстве/платформе
    /// </summary>
    private async Task _sendAuthorizationInfo(string employeeCode, string phone = "")
    {
        try
        {
            // The phone defaults to an empty string; only Login passes one.
            var info = new AuthorizationInfoCommand()
            {
                DeviceId = _platformDeviceService.GetDeviceGuid(),
                DeviceManufacturer = _platformDeviceService.Manufacturer,
                DeviceModel = _platformDeviceService.Model,
                EmployeeCode = employeeCode,
                PlatformType = _platformDeviceService.PlatformType,
                //если не определен Панель уведомлений или пуша, то это поле пустое
                PushToken = await _platformDeviceService.GetPushToken(),
                Version = _platformDeviceService.GetVersion().ToString(),
                MobilePhone = phone
            };

            //запрос на облачный сервис для обновления привязки к устройству
            var response = await _accountClient.RefreshAuthorizationInfoAsync(info);
            //если профиль клиента обновили (нет привязок) ДРУГИМ сотрудником
            //можно считать сессией перелогина, запрашиваем заполнение профиля
            if (response.IsFirstLogin.HasValue)
            {
                // IsFirstLogin changes only when the server returns a value; otherwise the
                // previous flag stays.
                this.IsFirstLogin = response.IsFirstLogin.Value;
            }
        }
        catch
        {
        }
    }

    private async Task _updateEmployeeInfo()
    {
        // Requires _employeeId to be set; .Value throws otherwise.
        var query = new GetEmployeeQuery()
        {
            DeviceId = _platformDeviceService.GetDeviceGuid(),
            EmployeeId = _employeeId.Value
        };

        var account = await ExecApi(() => _accountClient.GetOnlyEmployeeAsync(query));

        if (account.IsSuccess && account.Item.IsSuccess)
        {
            // The promocode is loaded separately, so it is copied from the previous profile before
            // that profile is replaced.
            account.Item.Promocode = Employee?.Promocode;
            Employee = account.Item;
        }

        // A reply the server marks as unsuccessful ends the session, whereas a failed call
        // (IsSuccess false) keeps the current profile.
        if (account.IsSuccess && !account.Item.IsSuccess)
        {
            await Logout();
        }
    }

    /// <summary>
    /// Runs on a background task from RefreshState and changes the current Employee in place; a
    /// failed call sets Promocode to null.
    /// </summary>
    private async Task _updatePromocodeInfo()
    {
        if(Employee != null)
        {
            var promocode = await ExecApi(() => _accountClient.GetPromocodeAsync(GetShopCode(), GetEmployeeCode()));
            Employee.Promocode = promocode?.Item;
        }
    }

    /// <summary>
    /// Memory is updated before storage, so the fields hold the new token even if a storage write
    /// fails.
    /// </summary>
    private async Task _setToken(string scheme, string token)
    {
        _accessTokenScheme = scheme;
        _accessToken = token;

        await _localStorageService.SetItem(nameof(_accessTokenScheme), _accessTokenScheme);
        await _localStorageService.SetItem(nameof(_accessToken), _accessToken);
    }

    private async Task _readToken()
    {
        _accessTokenScheme = await _localStorageService.GetItem<string>(nameof(_accessTokenScheme));
        _accessToken = await _localStorageService.GetItem<string>(nameof(_accessToken));
    }

    /// <summary>
    /// Clears both the fields and the stored copies, so the next Initialize finds no token and
    /// stops early.
    /// </summary>
    private async Task _clearToken()
    {
        _accessTokenScheme = null;
        _accessToken = null;
        await _localStorageService.RemoveItem(nameof(_accessTokenScheme));
        await _localStorageService.RemoveItem(nameof(_accessToken));
    }

    /// <summary>
    /// Prepends Constants.StorePrefix to the profile's shop code; with no profile or an empty code
    /// the result is an empty string, never null.
    /// </summary>
    public string GetShopCode()
    {
        return !string.IsNullOrEmpty(Employee?.ShopCode)
                        ? $"{Constants.StorePrefix}" + Employee?.ShopCode
                        : string.Empty;
    }

    /// <summary>
    /// Returns the city or an empty string, never null.
    /// </summary>
    public string GetShopCity()
    {
        return !string.IsNullOrEmpty(Employee?.ShopCity)
                        ? $"{Employee?.ShopCity}"
                        : string.Empty;
    }

    /// <summary>
    /// Null when no profile is loaded.
    /// </summary>
    public string GetEmployeeCode()
    {
        return Employee?.EmployeeCode;
    }

    public string GetActualShopCode()
    { 
        return !string.IsNullOrEmpty(Employee?.ActualShopCode)
                        ? $"{Constants.StorePrefix}" + Employee?.ActualShopCode
                        : string.Empty;
    }
    /// <summary>
    /// Each requested group is cast to byte and looked up in the employee's group list; an empty
    /// input, a missing profile or a missing list gives false.
    /// </summary>
    public bool IsEmployeeInGroup(IEnumerable<EmployeeGroupType> groups)
    {
        return groups.Any(group => Employee?.EmployeeGroups?.Contains((byte)group) == true);
    }
    /// <summary>
    /// True exactly when GetActualShopCode returns a non-empty code.
    /// </summary>
    public bool IsEmployeeInTimeSheetTable()
    {
        return !string.IsNullOrEmpty(GetActualShopCode());
    }
    /// <summary>
    /// Releases no HttpClient or storage; it only removes the notification handler and tells the
    /// notifier the platform was disposed, and Logout calls it too.
    /// </summary>
    public void Dispose()
    {
        _platformDeviceService.RemoveNewNotificationClicked(_app_NewNotificationClicked);
        _notifierService.OnPlatformDisposed();
    }

}

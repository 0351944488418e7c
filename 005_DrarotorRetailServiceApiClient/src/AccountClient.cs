/*
 * Calls the server's account endpoints. Each method posts to api/Account/<action> through
 * ApiRequest.PostAsync on the injected HttpClient and returns the reply read as the given type.
 * Requests that need a few plain values send an anonymous object built from the parameters; the
 * others send the given DTO or no body. The class holds no state besides the client, which it does
 * not dispose.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using Drarotor.RetailService.Mobile.Domain.Employee;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using Drarotor.RetailService.Mobile.Domain.Promocodes;

namespace Drarotor.RetailService.Api.Client
{
    public class AccountClient
    {
        private readonly HttpClient _httpClient;

        public AccountClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<CommandResponse> CanUserResetPasswordAsync(string login, string phone)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Account/CanUserResetPassword", new { login, phone });

        public Task<CommandResponse> ChangePasswordAsync(ChangePasswordDto dto)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Account/ChangePassword", dto);

        /// <summary>
        /// The device id is sent beside the phone, and the reply comes back as a plain string.
        /// </summary>
        public Task<string> CheckPhoneAsync(string phone, string deviceId)
            => ApiRequest.PostAsync<string>(_httpClient, "api/Account/CheckPhone", new { phone, deviceId });

        /// <summary>
        /// Sent without a body, as are GetClientServerConfigAsync and LogoutAsync.
        /// </summary>
        public Task<Employee> GetAuthenticatedUserAsync()
            => ApiRequest.PostAsync<Employee>(_httpClient, "api/Account/GetAuthenticatedUser");

        public Task<ClientServerConfig> GetClientServerConfigAsync()
            => ApiRequest.PostAsync<ClientServerConfig>(_httpClient, "api/Account/GetClientServerConfig");

        public Task<MobileIdAuthorizeCode> GetMobileIdAuthorizeCodeAsync(MobileIdAuthorizeCodeCommand command)
            => ApiRequest.PostAsync<MobileIdAuthorizeCode>(_httpClient, "api/Account/GetMobileIdAuthorizeCode", command);

        /// <summary>
        /// Returns the same UserToken type as GetTokenByPasswordAsync.
        /// </summary>
        public Task<UserToken> GetMobileIdTokenAsync(MobileIdGetTokenCommand command)
            => ApiRequest.PostAsync<UserToken>(_httpClient, "api/Account/GetMobileIdToken", command);

        /// <summary>
        /// Takes the same login and phone pair as CanUserResetPasswordAsync.
        /// </summary>
        public Task<GetMultifactorUrlResponse> GetMultifactorUrlAsync(string login, string phone)
            => ApiRequest.PostAsync<GetMultifactorUrlResponse>(_httpClient, "api/Account/GetMultifactorUrl", new { login, phone });

        public Task<Employee> GetOnlyEmployeeAsync(GetEmployeeQuery query)
            => ApiRequest.PostAsync<Employee>(_httpClient, "api/Account/GetOnlyEmployee", query);

        /// <summary>
        /// Both codes go in the body as storeConsCode and employeeCode.
        /// </summary>
        public Task<Promocode> GetPromocodeAsync(string storeConsCode, string employeeCode)
            => ApiRequest.PostAsync<Promocode>(_httpClient, "api/Account/GetPromocode", new { storeConsCode, employeeCode });

        public Task<UserToken> GetTokenByPasswordAsync(GetTokenByPasswordQuery query)
            => ApiRequest.PostAsync<UserToken>(_httpClient, "api/Account/GetTokenByPassword", query);

        /// <summary>
        /// The reply is read as a bare boolean.
        /// </summary>
        public Task<bool> IsUpdateRequiredAsync(VersionQuery query)
            => ApiRequest.PostAsync<bool>(_httpClient, "api/Account/IsUpdateRequired", query);

        /// <summary>
        /// Uses the untyped PostAsync overload, so the caller gets no value back.
        /// </summary>
        public Task LogoutAsync()
            => ApiRequest.PostAsync(_httpClient, "api/Account/Logout");

        public Task<AuthorizationInfoResponse> RefreshAuthorizationInfoAsync(AuthorizationInfoCommand command)
            => ApiRequest.PostAsync<AuthorizationInfoResponse>(_httpClient, "api/Account/RefreshAuthorizationInfo", command);
    }
}

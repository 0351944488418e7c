// Stand-in for the chain's API server: AccountClient routes (sign-in by SMS code or store password,
// session, profile, promo code, computer password change and the Multifactor reset stand-in).
using System.Security.Cryptography;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using Drarotor.RetailService.Mobile.Domain.Employee;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using Drarotor.RetailService.Mobile.Domain.Promocodes;

namespace RetailServiceApi.Routes;

public record PhoneArgs(string Phone, string DeviceGuid, string DeviceId);
public record LoginPhoneArgs(string Login, string Phone);
public record StoreEmployeeArgs(string StoreConsCode, string EmployeeCode);

public static class AccountRoutes
{
    public static void MapAccount(this WebApplication app)
    {
        var api = app.MapGroup("api/Account");

        api.MapPost("GetClientServerConfig", (StubState s) => s.Config);

        api.MapPost("IsUpdateRequired", (VersionQuery q, StubState s) =>
            s.MinAppVersions.TryGetValue(q.PlatformType, out var min)
            && Version.TryParse(q.Version, out var version)
            && version < Version.Parse(min));

        // An empty string means no employee has this phone.
        api.MapPost("CheckPhone", (PhoneArgs a, StubState s) =>
            Results.Json(s.EmployeeByPhone(a.Phone)?.Profile.EmployeeCode ?? string.Empty));

        api.MapPost("GetMobileIdAuthorizeCode", (MobileIdAuthorizeCodeCommand c, StubState s) =>
            s.EmployeeByPhone(c.Phone) == null
                ? new MobileIdAuthorizeCode().Error("Сотрудник по данному номеру не найден")
                : s.SendCode(c.Phone, "вход в приложение"));

        api.MapPost("GetMobileIdToken", (MobileIdGetTokenCommand c, StubState s) =>
        {
            var employee = s.EmployeeByPhone(c.Phone);
            if (employee == null || (c.EmployeeCode != null && c.EmployeeCode != employee.Profile.EmployeeCode))
            {
                return new UserToken { Message = "Сотрудник по данному номеру не найден" };
            }
            return s.TakeCode(c.Guid, c.Code, c.Phone)
                ? _issueToken(s, employee)
                : new UserToken { Message = "Неверный код подтверждения" };
        });

        api.MapPost("GetTokenByPassword", (GetTokenByPasswordQuery q, StubState s) =>
        {
            var store = s.Stores.FirstOrDefault(st => st.Login == q.Login && st.Password == q.Password);
            if (store == null)
            {
                return new UserToken { Message = "Неверный логин или пароль магазина" };
            }
            // The cashier code is looked up among the employees of the store signed in to.
            var employee = s.Employees.FirstOrDefault(e => !string.IsNullOrEmpty(q.EmployeeLogin) && e.Profile.CashierPassword == q.EmployeeLogin
                && "4" + e.Profile.ShopCode == store.ConsCode);
            return employee == null
                ? new UserToken { Message = "Кассир с таким кодом не найден" }
                : _issueToken(s, employee);
        });

        api.MapPost("Logout", (HttpContext ctx, StubState s) =>
        {
            var token = ctx.Request.Headers.Authorization.ToString().Split(' ', 2).LastOrDefault();
            if (!string.IsNullOrEmpty(token))
            {
                s.Tokens.Remove(token);
            }
            return new CommandResponse();
        });

        api.MapPost("GetAuthenticatedUser", (HttpContext ctx) => ctx.Me().Profile);

        api.MapPost("GetOnlyEmployee", (GetEmployeeQuery q, HttpContext ctx) =>
            q.EmployeeId == ctx.Me().Profile.Id ? ctx.Me().Profile : new Employee().Error("Сотрудник не найден"));

        // The first sign-in of an employee on a device is reported as such; later calls report nothing,
        // so the app keeps its flag until the welcome page clears it.
        api.MapPost("RefreshAuthorizationInfo", (AuthorizationInfoCommand c, HttpContext ctx) =>
            new AuthorizationInfoResponse { IsFirstLogin = ctx.Me().Devices.Add(c.DeviceId ?? string.Empty) ? true : null });

        api.MapPost("GetPromocode", (StoreEmployeeArgs a, StubState s) =>
            s.Employees.FirstOrDefault(e => e.Profile.EmployeeCode == a.EmployeeCode)?.Promocode
            ?? new Promocode().Error("У сотрудника нет промокода"));

        api.MapPost("ChangePassword", (ChangePasswordDto c, StubState s) =>
        {
            var result = new CommandResponse();
            var account = _account(s, c.Login, c.PhoneNumber, result);
            if (account == null)
            {
                return result;
            }
            if (c.OldPassword != account.DomainPassword)
            {
                result.SetSummaryError("Неверный старый пароль");
            }
            if (string.IsNullOrEmpty(c.NewPassword) || c.NewPassword.Length < 8)
            {
                result.SetSummaryError("Пароль должен содержать не менее 8 символов");
            }
            else if (c.NewPassword == c.OldPassword)
            {
                result.SetSummaryError("Новый пароль совпадает со старым");
            }
            if (c.NewPassword != c.ConfirmPassword)
            {
                result.SetSummaryError("Пароли не совпадают");
            }
            if (result.IsSuccess)
            {
                account.DomainPassword = c.NewPassword;
            }
            return result;
        });

        api.MapPost("CanUserResetPassword", (LoginPhoneArgs a, StubState s) =>
        {
            var result = new CommandResponse();
            _account(s, a.Login, a.Phone, result);
            return result;
        });

        api.MapPost("GetMultifactorUrl", (LoginPhoneArgs a, HttpContext ctx, StubState s) =>
        {
            var result = new GetMultifactorUrlResponse();
            var account = _account(s, a.Login, a.Phone, result);
            if (account != null)
            {
                var id = Guid.NewGuid().ToString("N");
                s.PasswordResets[id] = account.DomainLogin;
                result.Url = $"{ctx.Request.Scheme}://{ctx.Request.Host}/multifactor/{id}";
            }
            return result;
        });

        // The Multifactor page behind the link: confirming resets the password, sends the new one by SMS
        // (printed on the console) and ends at the server's profile page, which the app waits for. Each
        // link works once.
        app.MapGet("multifactor/{id}", (string id, StubState s) =>
        {
            if (!s.PasswordResets.Remove(id, out var login))
            {
                return Results.NotFound("Ссылка недействительна");
            }
            var account = s.Employees.First(e => e.DomainLogin == login);
            account.DomainPassword = RandomNumberGenerator.GetString("abcdefghkmnpqrstuvwxyzABCDEFGHKMNPQRSTUVWXYZ23456789", 10);
            Console.WriteLine($"SMS to +7{account.Profile.Phone.GetNormalizePhone()} (сброс пароля {login}): new password {account.DomainPassword}");
            return Results.Redirect("/profile?IsPasswordReseted=true");
        });
        app.MapGet("profile", () => Results.Text("Пароль был успешно сброшен. Новый пароль был отправлен на ваш номер."));
    }

    static UserToken _issueToken(StubState s, EmployeeRecord employee)
    {
        if (s.BlockedEmployees.Contains(employee.Profile.Id))
        {
            return new UserToken { Message = "Учетная запись заблокирована" };
        }
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
        s.Tokens[token] = employee.Profile.Id;
        return new UserToken { AccessTokenScheme = "Bearer", AccessToken = token };
    }

    /// <summary>
    /// The computer account with this login, if it belongs to the employee with this phone; otherwise
    /// null with the reason in errors.
    /// </summary>
    static EmployeeRecord _account(StubState s, string login, string phone, BaseError errors)
    {
        if (string.IsNullOrWhiteSpace(login))
        {
            errors.SetSummaryError("Укажите логин");
            return null;
        }
        var account = s.Employees.FirstOrDefault(e => string.Equals(e.DomainLogin, login.Trim(), StringComparison.OrdinalIgnoreCase));
        if (account == null)
        {
            errors.SetSummaryError("Пользователь с таким логином не найден");
            return null;
        }
        if (account.Profile.Phone.GetNormalizePhone() != phone.GetNormalizePhone())
        {
            errors.SetSummaryError("Логин принадлежит другому сотруднику");
            return null;
        }
        return account;
    }
}

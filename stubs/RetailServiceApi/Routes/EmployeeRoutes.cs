// Stand-in for the chain's API server: EmployeeClient routes (SAP account and its password, activity,
// unhandled-error reports).
using System.Security.Cryptography;
using System.Text.Json;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Employee;
using Drarotor.RetailService.Mobile.Domain.Employee.Models;

namespace RetailServiceApi.Routes;

public static class EmployeeRoutes
{
    public static void MapEmployee(this WebApplication app)
    {
        var api = app.MapGroup("api/Employee");

        api.MapPost("GetSapAccountInfo", (GetSapAccountInfoRequest r, StubState s) =>
        {
            var employee = s.Employees.FirstOrDefault(e => e.Profile.EmployeeCode == r.EmployeeCode);
            return employee?.SapLogin == null
                ? new GetSapAccountInfoResponse().Error("У сотрудника нет учетной записи SAP")
                : new GetSapAccountInfoResponse { SapAccountInfo = _info(employee) };
        });

        // SAP makes a new password; the old one stops working.
        api.MapPost("UpdateSapAccountPassword", (UpdateSapAccountPasswordCommand c, StubState s) =>
        {
            var employee = s.Employees.FirstOrDefault(e => e.Profile.EmployeeCode == c.EmployeeCode);
            if (employee?.SapLogin == null)
            {
                return new UpdateSapAccountPasswordResponse().Error("У сотрудника нет учетной записи SAP");
            }
            employee.SapPassword = RandomNumberGenerator.GetString("abcdefghkmnpqrstuvwxyzABCDEFGHKMNPQRSTUVWXYZ23456789", 8);
            return new UpdateSapAccountPasswordResponse { SapAccountInfo = _info(employee) };
        });

        api.MapPost("UpdateLastActivity", (UpdateLastActivityCommand c, HttpContext ctx) =>
        {
            ctx.Me().LastActivity = DateTime.Now;
            ctx.Me().IsActive = c.IsActive;
            return new CommandResponse();
        });

        api.MapPost("SendUnhandleError", (SendUnhandleErrorCommand c, StubState s) =>
        {
            s.Inbox.Add(c);
            Console.WriteLine($"Unhandled app error: {JsonSerializer.Serialize(c.Info)}");
            return new CommandResponse();
        });
    }

    static SapAccountInfo _info(EmployeeRecord e) =>
        new() { EmployeeCode = e.Profile.EmployeeCode, Login = e.SapLogin, Password = e.SapPassword };
}

// Stand-in for the chain's API server: EmployeeClient routes of the profile page (the employee's
// settings, log files sent from the device, blocking one's own account).
using System.Text.Json;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Employee;

namespace RetailServiceApi
{
    public partial class StubState
    {
        // Kept while running only: ids of blocked employees, who get no new token.
        public readonly HashSet<int> BlockedEmployees = new();
    }
}

namespace RetailServiceApi.Routes
{
    public static class ProfileRoutes
    {
        // LogFile carries its bytes in a public field, which the default options leave out.
        static readonly JsonSerializerOptions _withFields = new(JsonSerializerDefaults.Web) { IncludeFields = true };

        public static void MapProfile(this WebApplication app)
        {
            var api = app.MapGroup("api/Employee");

            // The settings come back with the employee's profile.
            api.MapPost("UpdateSettings", (UpdateSettingsEmployeeCommand c, HttpContext ctx) =>
            {
                if (c.Settings == null)
                {
                    return new CommandResponse().Error("Настройки не переданы");
                }
                ctx.Me().Profile.CustomSettings = c.Settings;
                return new CommandResponse();
            });

            // Each log file is kept with the other stored files.
            api.MapPost("SendLogs", async (HttpContext ctx, StubState s) =>
            {
                var c = await ctx.Request.ReadFromJsonAsync<SendLogsCommand>(_withFields);
                var bytes = c?.LogFile?.fileBytes ?? Array.Empty<byte>();
                var file = s.AddFile($"log_{ctx.Me().Profile.EmployeeCode}_{DateTime.Now:yyyyMMdd_HHmmss}.txt", bytes);
                Console.WriteLine($"Log file from {ctx.Me().Profile.FullName}: {file.Name}, {bytes.Length} bytes");
                return new CommandResponse();
            });

            // The account is signed out everywhere and gets no new token.
            api.MapPost("BlockEmployee", (BlockEmployeeCommand c, HttpContext ctx, StubState s) =>
            {
                var id = ctx.Me().Profile.Id;
                s.BlockedEmployees.Add(id);
                foreach (var token in s.Tokens.Where(t => t.Value == id).Select(t => t.Key).ToList())
                {
                    s.Tokens.Remove(token);
                }
                return new CommandResponse();
            });
        }
    }
}

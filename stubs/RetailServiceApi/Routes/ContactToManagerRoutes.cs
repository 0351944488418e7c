// Stand-in for the chain's API server: ContactToManagerClient route. The message becomes a task for the
// management (printed on the console and kept in the inbox).
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.ContactToManager;

namespace RetailServiceApi.Routes;

public static class ContactToManagerRoutes
{
    public static void MapContactToManager(this WebApplication app)
    {
        var api = app.MapGroup("api/ContactToManager");

        api.MapPost("Send", (ContactToManagerCommand c, HttpContext ctx, StubState s) =>
        {
            var result = new CommandResponse();
            var images = c.Images ?? new List<string>();
            if (string.IsNullOrWhiteSpace(c.Message))
            {
                result.SetSummaryError("Введите сообщение");
            }
            if (images.Count > 3)
            {
                result.SetSummaryError("Можно приложить не более 3 фотографий");
            }
            if (images.Any(i => !Convert.TryFromBase64String(i ?? string.Empty, new byte[i?.Length ?? 0], out _)))
            {
                result.SetSummaryError("Фотография повреждена");
            }
            if (result.IsSuccess)
            {
                s.Inbox.Add(c);
                Console.WriteLine($"Message to management from {ctx.Me().Profile.FullName} ({images.Count} photo): {c.Message}");
            }
            return result;
        });
    }
}

// Stand-in for the chain's API server: SessionClient routes (the input helper: scanned text or a photo
// handed to the desktop session whose QR code was scanned; kept per session and printed on the console).
using Drarotor.RetailService.Common.Domain.Sessions;
using Drarotor.RetailService.Mobile.Domain;

namespace RetailServiceApi.Routes;

public static class SessionRoutes
{
    public static void MapSession(this WebApplication app)
    {
        var api = app.MapGroup("api/Session");

        api.MapPost("SendText", (SendTextCommand c, StubState s) =>
        {
            if (c.SessionKey == Guid.Empty || string.IsNullOrEmpty(c.Value))
            {
                return new CommandResponse().Error("Не указана сессия или текст");
            }
            _session(s, c.SessionKey).Text = c.Value;
            Console.WriteLine($"Session {c.SessionKey}: text \"{c.Value}\"");
            return new CommandResponse();
        });

        // multipart/form-data: the session key in the field "sessionKey", the photo as the file.
        api.MapPost("SendImage2", async (HttpRequest request, StubState s) =>
        {
            var form = await request.ReadFormAsync();
            var file = form.Files.FirstOrDefault();
            if (!Guid.TryParse(form["sessionKey"], out var key) || key == Guid.Empty || file == null || file.Length == 0)
            {
                return new CommandResponse().Error("Не указана сессия или файл");
            }
            using var stream = new MemoryStream();
            await file.CopyToAsync(stream);
            _session(s, key).Image = stream.ToArray();
            Console.WriteLine($"Session {key}: image {file.FileName} ({file.Length} bytes)");
            return new CommandResponse();
        });
    }

    static Session _session(StubState s, Guid key)
    {
        if (!s.Sessions.TryGetValue(key, out var session))
        {
            s.Sessions[key] = session = new Session();
        }
        session.LastGetTime = DateTime.Now;
        return session;
    }
}

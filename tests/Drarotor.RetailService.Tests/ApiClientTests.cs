/*
 * Runs StoreOrdersClient against a bare HttpListener that answers one request at a time. A 200
 * body carrying an "errors" map must come back as a failed response with field errors, and a 401
 * must raise ApiException with that status. Each call is started before _answer accepts its
 * request and awaited only after the reply is written.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// The API client against a local endpoint: application errors come back inside a 2xx body,
/// HTTP failures as ApiException.
/// </summary>
public class ApiClientTests
{
    [Fact]
    public async Task ValidateUin_ReadsFieldErrorsFromSuccessBody_AndThrowsApiExceptionOn401()
    {
        // Port 0 makes the OS pick a free port; the listener is stopped at once so HttpListener
        // can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        using var server = new HttpListener();
        // Both the prefix and BaseAddress end in "/mobile/", so the client's relative route lands
        // under it, as checked below.
        server.Prefixes.Add($"http://127.0.0.1:{port}/mobile/");
        server.Start();
        var client = new StoreOrdersClient(new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/mobile/") });

        // The call is not awaited yet; it stays pending until _answer writes the reply.
        var call = client.ValidateUinAsync(new ValidateUinCommand { OrderNumber = "42" });
        var request = await _answer(server, 200, "{\"errors\":{\"uin\":[\"УИН не найден\"]}}");
        var response = await call;

        Assert.Equal("POST /mobile/api/StoreOrders/ValidateUin", $"{request.HttpMethod} {request.Url!.AbsolutePath}");
        Assert.False(response.IsSuccess);
        // The body's key "uin" is found under "Uin".
        Assert.Equal(["УИН не найден"], response.GetFieldError("Uin"));

        var failed = client.ValidateUinAsync(new ValidateUinCommand());
        await _answer(server, 401, "");
        var exception = await Assert.ThrowsAsync<ApiException>(() => failed);
        Assert.Equal(401, exception.StatusCode);
    }

    /// <summary>
    /// Waits for the next request, writes the status and JSON body, and returns the request so the
    /// caller can check its method and path.
    /// </summary>
    private static async Task<HttpListenerRequest> _answer(HttpListener server, int statusCode, string body)
    {
        var context = await server.GetContextAsync();
        var bytes = Encoding.UTF8.GetBytes(body);
        context.Response.StatusCode = statusCode;
        context.Response.ContentType = "application/json";
        await context.Response.OutputStream.WriteAsync(bytes);
        // Closing sends the response; until then the pending client call keeps waiting.
        context.Response.Close();
        return context.Request;
    }
}

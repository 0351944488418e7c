using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// The app over an HttpClient that answers as the browser's and the phone's do: never within the
/// call that sends the request. The in-process stand-in on loopback sometimes answers at once, and a
/// page's reload after a click would then run inside the click's render batch, which no device does.
/// </summary>
public abstract class NetworkTestContext : AppTestContext, IAsyncLifetime
{
    async Task IAsyncLifetime.InitializeAsync()
    {
        await InitializeAsync();
        Services.AddSingleton(new HttpClient(new NetworkHandler()) { BaseAddress = new Uri(ApiBaseAddress) });
    }

    private sealed class NetworkHandler : DelegatingHandler
    {
        public NetworkHandler() : base(new HttpClientHandler())
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);
            await Task.Yield();
            return response;
        }
    }
}

/// <summary>
/// A small valid picture for the photo and file jobs.
/// </summary>
internal static class T2Files
{
    public static byte[] Png(int width = 4, int height = 3)
    {
        using var image = new Image<Rgba32>(width, height);
        using var stream = new MemoryStream();
        image.SaveAsPng(stream);
        return stream.ToArray();
    }
}

/// <summary>
/// User steps that wait for the page: first for the work the renderer is doing (a render that
/// follows a loaded answer gives its buttons new handlers), then for the step's own handler.
/// </summary>
internal static class T2Steps
{
    public static Task ClickAsync<T>(this IRenderedComponent<T> page, string selector) where T : IComponent =>
        page.ClickAsync(() => page.Find(selector));

    public static async Task ClickAsync<T>(this IRenderedComponent<T> page, Func<IElement> element) where T : IComponent
    {
        await page.InvokeAsync(() => { });
        await element().ClickAsync(new MouseEventArgs());
    }

    /// <summary>
    /// Waits up to ten seconds (a page may call the server more than once before it settles).
    /// </summary>
    public static void Eventually<T>(this IRenderedComponent<T> page, Action assertion) where T : IComponent =>
        page.WaitForAssertion(assertion, TimeSpan.FromSeconds(10));

    public static Task ChangeAsync<T>(this IRenderedComponent<T> page, string selector, object value) where T : IComponent =>
        page.ChangeAsync(() => page.Find(selector), value);

    public static async Task ChangeAsync<T>(this IRenderedComponent<T> page, Func<IElement> element, object value) where T : IComponent
    {
        await page.InvokeAsync(() => { });
        await element().ChangeAsync(new ChangeEventArgs { Value = value });
    }

    public static async Task InputAsync<T>(this IRenderedComponent<T> page, Func<IElement> element, string value) where T : IComponent
    {
        await page.InvokeAsync(() => { });
        await element().InputAsync(new ChangeEventArgs { Value = value });
    }
}

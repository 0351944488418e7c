using System.Diagnostics;
using AngleSharp.Dom;
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Small valid pictures for the photo and file jobs.
/// </summary>
internal static class TestFiles
{
    /// <summary>
    /// An 8×6 PNG under the name, so a quarter turn shows in its size.
    /// </summary>
    public static FileItem Photo(string name) => new() { Name = name, ContentType = "image/png", Data = Png(8, 6) };

    public static byte[] Png(int width = 4, int height = 3)
    {
        using var image = new Image<Rgba32>(width, height);
        using var stream = new MemoryStream();
        image.SaveAsPng(stream);
        return stream.ToArray();
    }
}

/// <summary>
/// User steps that wait for the app: an event runs when the renderer is free, so its result may
/// show after the tap returns.
/// </summary>
internal static class Steps
{
    /// <summary>
    /// Ten seconds: a page may call the server more than once before it settles.
    /// </summary>
    public static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    public static IElement Get<T>(this IRenderedComponent<T> page, string selector) where T : IComponent =>
        page.WaitForElement(selector, Wait);

    public static void Tap<T>(this IRenderedComponent<T> page, string selector) where T : IComponent =>
        page.WaitForAssertion(() => page.Find(selector).Click(), Wait);

    /// <summary>
    /// A step on elements found anew until the renderer takes it (the elements of a page that is
    /// still rendering may be gone by the time the event is dispatched).
    /// </summary>
    public static void Do<T>(this IRenderedComponent<T> page, Action step) where T : IComponent =>
        page.WaitForAssertion(step, Wait);

    public static void Until<T>(this IRenderedComponent<T> page, Action assertion) where T : IComponent =>
        page.WaitForAssertion(assertion, Wait);

    /// <summary>
    /// Waits until the page the shell shows holds the text (a tap may wait for a load in progress).
    /// </summary>
    public static void Shows<T>(this IRenderedComponent<T> shell, string text) where T : IComponent =>
        shell.Until(() => Assert.Contains(text, shell.Find(AppTestContext.Shown).TextContent));

    /// <summary>
    /// Waits until the assertion passes, then until the renderer has finished the work that made it pass.
    /// </summary>
    public static async Task UntilAsync<T>(this IRenderedComponent<T> page, Action assertion) where T : IComponent
    {
        page.Until(assertion);
        await page.InvokeAsync(() => { });
    }

    // The steps below wait first for the work the renderer is doing (a render that follows a loaded
    // answer gives its buttons new handlers), then for the step's own handler.

    public static Task ClickAsync<T>(this IRenderedComponent<T> page, string selector) where T : IComponent =>
        page.ClickAsync(() => page.Find(selector));

    public static async Task ClickAsync<T>(this IRenderedComponent<T> page, Func<IElement> element) where T : IComponent
    {
        await page.InvokeAsync(() => { });
        await element().ClickAsync(new MouseEventArgs());
    }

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

/// <summary>
/// The paths of the requests the server stand-in receives, from ASP.NET Core's diagnostic events.
/// </summary>
internal sealed class RequestLog : IObserver<KeyValuePair<string, object>>
{
    readonly List<string> _paths = new();

    public RequestLog(IServiceProvider services) => services.GetRequiredService<DiagnosticListener>().Subscribe(this, _ => true);

    public List<string> Paths
    {
        get { lock (_paths) return _paths.ToList(); }
    }

    public void OnNext(KeyValuePair<string, object> e)
    {
        if (e.Key.EndsWith("HttpRequestIn.Start") && e.Value is HttpContext context)
        {
            lock (_paths) _paths.Add(context.Request.Path);
        }
    }

    public void OnCompleted() { }

    public void OnError(Exception error) { }
}

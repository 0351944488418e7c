using System.Diagnostics;
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Drarotor.RetailService.Tests;

/// <summary>
/// Finding and tapping that wait for the app: an event runs when the renderer is free, so its
/// result may show after the tap returns.
/// </summary>
internal static class T3Steps
{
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
}

/// <summary>
/// The paths of the requests the server stand-in receives, from ASP.NET Core's diagnostic events.
/// </summary>
internal sealed class T3RequestLog : IObserver<KeyValuePair<string, object>>
{
    readonly List<string> _paths = new();

    public T3RequestLog(IServiceProvider services) => services.GetRequiredService<DiagnosticListener>().Subscribe(this, _ => true);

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

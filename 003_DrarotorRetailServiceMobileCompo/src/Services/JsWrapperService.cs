/*
 * Calls BlazorExtension.selectText and BlazorExtension.copyTextToClipboard through the injected
 * IJSRuntime, so components can select an element's text or copy a string to the clipboard.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Drarotor.RetailService.Mobile.Components.Services;

/// <summary>
/// Обёртка над функциями BlazorExtension из wwwroot/js/app.js
/// </summary>
public class JsWrapperService
{
    private readonly IJSRuntime _jsRuntime;

    public JsWrapperService(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public async Task SelectText(ElementReference element)
    {
        await _jsRuntime.InvokeVoidAsync("BlazorExtension.selectText", element);
    }

    public async Task CopyTextToClipboard(string text)
    {
        await _jsRuntime.InvokeVoidAsync("BlazorExtension.copyTextToClipboard", text);
    }
}

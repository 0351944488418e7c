/*
 * SetItem serializes the value with Newtonsoft.Json and writes the text under the key, GetItem
 * reads the text back and deserializes it as T, and RemoveItem deletes the key.
 */
using Microsoft.JSInterop;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Web.Services;

/// <summary>
/// Values are kept in the browser's localStorage as JSON text; missing, empty or whitespace values
/// read back as default(T).
/// </summary>
public class PlatformStorageService : IPlatformStorageService
{
    private readonly IJSRuntime _jsRuntime;

    public PlatformStorageService(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    public async Task<T> GetItem<T>(string key)
    {
        var stringValue = await _jsRuntime.InvokeAsync<string>("localStorage.getItem", key);
        // localStorage.getItem gives null for an unknown key, which arrives here as a null string;
        // stored text that is not valid JSON for T makes DeserializeObject throw.
        if (!string.IsNullOrWhiteSpace(stringValue))
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(stringValue);

        return default;
    }

    public async Task SetItem<T>(string key, T value)
    {
        var stringValue = Newtonsoft.Json.JsonConvert.SerializeObject(value);
        await _jsRuntime.InvokeVoidAsync("localStorage.setItem", key, stringValue);
    }

    public async Task RemoveItem(string key)
    {
        await _jsRuntime.InvokeVoidAsync("localStorage.removeItem", key);
    }
}

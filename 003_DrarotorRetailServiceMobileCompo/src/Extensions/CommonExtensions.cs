/*
 * Holds extension helpers for culture-independent number text, a JavaScript bounding-box query,
 * API response handling and a short session key. The HandleResponse overloads check two levels of
 * success: the proxy's IsSuccess, then the item's own IsSuccess or HasErrors. On success they
 * clear errors and run ifSuccess. When the item has errors they copy them out and run ifError.
 * Otherwise, when the proxy failed or neither item flag holds, the ref arguments keep their
 * values.
 */
using Microsoft.JSInterop;

using System.Globalization;

using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Domain;

using E = Microsoft.AspNetCore.Components.ElementReference;

namespace Drarotor.RetailService.Mobile.Components.Extensions;

public static class CommonExtensions
{
    /// <summary>
    /// Always uses a period as the decimal separator, so 1.5 gives "1.5" even under a culture that
    /// writes a comma.
    /// </summary>
    public static NumberFormatInfo _nfi = new NumberFormatInfo() { NumberDecimalSeparator = "." };

    public static string ToBindString(this double self) => self.ToString(_nfi);

    public static string ToBindString(this decimal self) => self.ToString(_nfi);

    /// <summary>
    /// Calls the JavaScript function BlazorExtension.getBoundingClientRect with the element and
    /// deserializes its result.
    /// </summary>
    public static ValueTask<BoundingClientRect> GetBoundingClientRect(this IJSRuntime self, E element)
        => self.InvokeAsync<BoundingClientRect>("BlazorExtension.getBoundingClientRect", element);

    public static void HandleResponse<T>(this ApiProxyResponse<T> apiProxy,
        ref Dictionary<string, List<string>> errors,
        Action ifSuccess = null,
        Action ifError = null)
        where T : BaseResponse
    {
        if (apiProxy.IsSuccess && apiProxy.Item.IsSuccess)
        {
            errors = null;

            ifSuccess?.Invoke();
        }
        else if (apiProxy.IsSuccess && apiProxy.Item.HasErrors)
        {
            errors = apiProxy.Item.Errors;

            ifError?.Invoke();
        }
    }

    public static void HandleResponse<T>(this ApiProxyResponse<T> apiProxy,
        ref T sourceItem,
        ref Dictionary<string, List<string>> errors,
        Action ifSuccess = null,
        Action ifError = null)
        where T : BaseResponse
    {
        if (apiProxy.IsSuccess && apiProxy.Item.IsSuccess)
        {
            // Replaces the caller's item only on success; on any other outcome the caller keeps
            // its previous value.
            sourceItem = apiProxy.Item;

            errors = null;
            ifSuccess?.Invoke();
        }
        else if (apiProxy.IsSuccess && apiProxy.Item.HasErrors)
        {
            errors = apiProxy.Item.Errors;
            ifError?.Invoke();
        }
    }

    /// <summary>
    /// Out form of the above: item is the response on success and default otherwise; errors is null
    /// on success, the item's errors when it has them, and an empty dictionary when the call failed.
    /// </summary>
    public static void HandleResponse<T>(this ApiProxyResponse<T> apiProxy,
        out T item,
        out Dictionary<string, List<string>> errors,
        Action ifSuccess = null)
        where T : BaseResponse
    {
        item = default;
        errors = new Dictionary<string, List<string>>();
        apiProxy.HandleResponse(ref item, ref errors, ifSuccess);
    }

    public static void HandleResponse<T>(this ApiProxyResponse<T> apiProxy,
        out Dictionary<string, List<string>> errors)
        where T : BaseResponse
    {
        // Starts from an empty dictionary, so a failed proxy call yields empty errors rather than
        // null.
        errors = new Dictionary<string, List<string>>();
        apiProxy.HandleResponse(ref errors);
    }

    public static void HandleResponseItems<T, TList>(this ApiProxyResponse<T> apiProxy,
        ref List<TList> sourceItem,
        ref Dictionary<string, List<string>> errors,
        Action ifSuccess = null,
        Action ifError = null)
        where T : PaginatedList<TList>, new()
    {
        // If the proxy succeeded but the item reports errors, this overload leaves both refs
        // untouched and does not call ifError.
        if (apiProxy.IsSuccess && apiProxy.Item.IsSuccess)
        {
            // ToList builds a new list, so the caller does not hold the response's own collection.
            sourceItem = apiProxy.Item.Items.ToList();

            // The delegated call only needs a ref target; this throwaway receives the response
            // item and is discarded, while errors is cleared and ifSuccess runs.
            var noMatter = new T();
            apiProxy.HandleResponse(ref noMatter, ref errors, ifSuccess, ifError);
        }
    }

    /// <summary>
    /// 5 digits number from the end of the Guid number.
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    public static string GetSessionKey(this Guid guid)
    {
        // Guid.ToString uses the hyphenated form, so the last five hex characters are returned; a
        // guid ending in 0123456789ab gives "789ab".
        var text = guid.ToString();
        if (!string.IsNullOrEmpty(text))
        {
            return text.Substring(text.Length - 5, 5);
        }

        return "-";
    }
}

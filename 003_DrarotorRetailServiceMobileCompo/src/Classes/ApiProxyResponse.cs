/*
 * Pairs a result item with a separate success flag, both set by the constructor.
 */
namespace Drarotor.RetailService.Mobile.Components.Classes;

public class ApiProxyResponse<T>
{
    public ApiProxyResponse(T item, bool isSuccess)
    {
        Item = item;
        IsSuccess = isSuccess;
    }

    public T Item { get; set; }

    public bool IsSuccess { get; set; }
}

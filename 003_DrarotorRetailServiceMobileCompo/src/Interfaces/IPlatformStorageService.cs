/*
 * Declares async generic getting, setting and removing of values by key.
 */
namespace Drarotor.RetailService.Mobile.Components.Interfaces;

public interface IPlatformStorageService
{
    Task<T> GetItem<T>(string key);

    Task SetItem<T>(string key, T value);

    Task RemoveItem(string key);
}

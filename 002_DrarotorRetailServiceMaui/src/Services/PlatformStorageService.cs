/*
 * Keeps values in MAUI SecureStorage as Newtonsoft JSON strings under the given key and
 * deserializes them when they are read back.
 */
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Maui.Services
{
    public class PlatformStorageService : IPlatformStorageService
    {
        public async Task<T> GetItem<T>(string key)
        {
            var stringValue = await SecureStorage.GetAsync(key);
            // A missing, empty or whitespace value returns default(T), such as null or 0, instead
            // of causing a deserialization error.
            if (!string.IsNullOrWhiteSpace(stringValue))
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(stringValue);

            return default;
        }

        public async Task SetItem<T>(string key, T value)
        {
            var stringValue = Newtonsoft.Json.JsonConvert.SerializeObject(value);
            await SecureStorage.SetAsync(key, stringValue);
        }
        public async Task RemoveItem(string key)
        {
            SecureStorage.Remove(key);
            await Task.CompletedTask;
        }
    }
}

using System.Globalization;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Drarotor.RetailService.Api.Client
{
    /// <summary>
    /// Sends every client call as POST to a route relative to the HttpClient's BaseAddress. The
    /// argument goes as the JSON body, or as multipart/form-data when it holds a FileParameter; a
    /// 2xx body is read into the result and any other status throws ApiException. Errors of the
    /// application itself come inside a 2xx body, in "errors".
    /// </summary>
    internal static class ApiRequest
    {
        private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            // BaseError.Errors has no public setter, so the dictionary made by its constructor is filled.
            PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate,
            // Names are matched as written: RtomProduct holds both Barcode and BarCode, which would
            // collide if case were ignored.
            PropertyNameCaseInsensitive = false,
            // SendLogsCommand carries the log bytes in a public field (LogFile.fileBytes).
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { _skipTargetSite } }
        };

        public static async Task<T> PostAsync<T>(HttpClient httpClient, string route, object body = null,
            CancellationToken cancellationToken = default)
        {
            using var response = await _sendAsync(httpClient, route, body, cancellationToken);
            return await response.Content.ReadFromJsonAsync<T>(_jsonOptions, cancellationToken);
        }

        public static async Task PostAsync(HttpClient httpClient, string route, object body = null)
        {
            using var response = await _sendAsync(httpClient, route, body, CancellationToken.None);
        }

        private static async Task<HttpResponseMessage> _sendAsync(HttpClient httpClient, string route, object body,
            CancellationToken cancellationToken)
        {
            using var content = _createContent(body);
            var response = await httpClient.PostAsync(route, content, cancellationToken);
            if (response.IsSuccessStatusCode)
                return response;

            using (response)
            {
                var statusCode = (int)response.StatusCode;
                var text = await response.Content.ReadAsStringAsync(cancellationToken);
                throw new ApiException($"Ошибка сервера ({statusCode})", statusCode, text);
            }
        }

        private static HttpContent _createContent(object body)
        {
            if (body == null)
                return null;

            var properties = body.GetType().GetProperties();
            if (!properties.Any(p => p.PropertyType == typeof(FileParameter)))
                return JsonContent.Create(body, body.GetType(), options: _jsonOptions);

            // Each property is one form field; a file keeps its name, "file" when it has none.
            var form = new MultipartFormDataContent();
            foreach (var property in properties)
            {
                var value = property.GetValue(body);
                if (value is FileParameter file)
                    form.Add(new StreamContent(file.Data), property.Name, file.FileName ?? property.Name);
                else
                    form.Add(new StringContent(Convert.ToString(value, CultureInfo.InvariantCulture)), property.Name);
            }
            return form;
        }

        /// <summary>
        /// System.Text.Json can't write a MethodBase, so a thrown exception (LogRequestModel) is
        /// written without its TargetSite.
        /// </summary>
        private static void _skipTargetSite(JsonTypeInfo typeInfo)
        {
            if (typeInfo.Type != typeof(Exception))
                return;

            var targetSite = typeInfo.Properties.First(p => p.PropertyType == typeof(MethodBase));
            typeInfo.Properties.Remove(targetSite);
        }
    }
}

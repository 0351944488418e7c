/*
 * Browses and edits store files: directory listing, download, rename, upload and delete. Each
 * method builds an anonymous object from its arguments, and that object goes as a camelCase JSON
 * body.
 */
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StoreFile.Models;

namespace Drarotor.RetailService.Api.Client
{
    public class StoreFileClient
    {
        private readonly HttpClient _httpClient;

        public StoreFileClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Unlike the other calls here, deletion sends no storeConsCode, only employeeCode and
        /// fullName.
        /// </summary>
        public Task<CommandResponse> DeleteFileAsync(string employeeCode, string fullName)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StoreFile/DeleteFile", new { employeeCode, fullName });

        /// <summary>
        /// The path list is written as a JSON array of strings, for example ["docs","2"]; a null
        /// list is written as null.
        /// </summary>
        public Task<StoreFileSet> GetDirectoryAsync(string storeConsCode, string employeeCode, List<string> path)
            => ApiRequest.PostAsync<StoreFileSet>(_httpClient, "api/StoreFile/GetDirectory", new { storeConsCode, employeeCode, path });

        public Task<DownloadFileModel> GetFileAsync(string fileName, string storeConsCode, string employeeCode)
            => ApiRequest.PostAsync<DownloadFileModel>(_httpClient, "api/StoreFile/GetFile", new { fileName, storeConsCode, employeeCode });

        public Task<CommandResponse> RenameFileAsync(string oldName, string newName, string storeConsCode, string employeeCode)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StoreFile/RenameFile", new { oldName, newName, storeConsCode, employeeCode });

        /// <summary>
        /// No property is a FileParameter, so the bytes go inside the JSON body as a base64 string
        /// rather than as a multipart file.
        /// </summary>
        public Task<CommandResponse> UploadFileAsync(string storeConsCode, string employeeCode, string path, string fileName, byte[] data)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StoreFile/UploadFile", new { storeConsCode, employeeCode, path, fileName, data });
    }
}

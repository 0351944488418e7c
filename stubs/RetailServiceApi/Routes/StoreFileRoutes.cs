// Stand-in for the chain's API server: StoreFileClient routes (the store's document folders: list,
// download, upload, rename and delete; a file's full name is "{store}/{folder}/{name}").
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StoreFile.Models;
using Microsoft.AspNetCore.StaticFiles;

namespace RetailServiceApi.Routes;

public record DirectoryArgs(string StoreConsCode, string EmployeeCode, List<string> Path);
public record FileArgs(string FileName, string StoreConsCode, string EmployeeCode);
public record UploadArgs(string StoreConsCode, string EmployeeCode, string Path, string FileName, byte[] Data);
public record RenameArgs(string OldName, string NewName, string StoreConsCode, string EmployeeCode);
public record DeleteArgs(string EmployeeCode, string FullName);

public static class StoreFileRoutes
{
    static readonly char[] _badNameChars = Path.GetInvalidFileNameChars();

    public static void MapStoreFile(this WebApplication app)
    {
        var api = app.MapGroup("api/StoreFile");

        // No path: the store's folders; one folder: its files.
        api.MapPost("GetDirectory", (DirectoryArgs a, StubState s) =>
        {
            if (!s.StoreFolders.TryGetValue(a.StoreConsCode ?? string.Empty, out var folders))
            {
                return new StoreFileSet().Error("Вы не привязаны к магазину");
            }
            if (a.Path is not { Count: > 0 })
            {
                return new StoreFileSet
                {
                    RootDirectories = folders.Select(f => new StoreDirectoryDto { Name = f.Name, Created = f.Created, HasChild = f.Files.Count > 0 }).ToList()
                };
            }
            var folder = folders.FirstOrDefault(f => f.Name == a.Path[0]);
            return folder == null
                ? new StoreFileSet().Error("Папка не найдена")
                : new StoreFileSet
                {
                    Items = folder.Files.OrderByDescending(f => f.Date)
                        .Select(f => new StoreFileItemDto { Name = f.Name, Date = f.Date, FullName = $"{a.StoreConsCode}/{folder.Name}/{f.Name}" })
                        .ToList()
                };
        });

        api.MapPost("GetFile", (FileArgs a, StubState s) =>
        {
            var found = _find(s, a.FileName);
            var file = s.GetFile(found?.file.FileId);
            if (file == null)
            {
                return new DownloadFileModel().Error("Файл не найден");
            }
            new FileExtensionContentTypeProvider().TryGetContentType(found.Value.file.Name, out var contentType);
            return new DownloadFileModel { FileName = found.Value.file.Name, ContentType = contentType ?? "application/octet-stream", Bytes = file.Bytes, Size = file.Bytes.Length };
        });

        api.MapPost("UploadFile", (UploadArgs a, StubState s) =>
        {
            var result = new CommandResponse();
            var folder = s.StoreFolders.GetValueOrDefault(a.StoreConsCode ?? string.Empty)?.FirstOrDefault(f => f.Name == a.Path);
            if (folder == null)
            {
                return result.Error("Папка не найдена");
            }
            _checkName(a.FileName, folder, result);
            if (a.Data is not { Length: > 0 })
            {
                result.SetSummaryError("Файл пуст");
            }
            if (result.IsSuccess)
            {
                folder.Files.Add(new StoreFileRecord { Name = a.FileName.Trim(), Date = DateTime.Now, FileId = s.AddFile(a.FileName, a.Data).Id });
            }
            return result;
        });

        api.MapPost("RenameFile", (RenameArgs a, StubState s) =>
        {
            var result = new CommandResponse();
            var found = _find(s, a.OldName);
            if (found == null)
            {
                return result.Error("Файл не найден");
            }
            var newName = Path.HasExtension(a.NewName) ? a.NewName.Trim() : a.NewName?.Trim() + Path.GetExtension(found.Value.file.Name);
            _checkName(newName, found.Value.folder, result);
            if (result.IsSuccess)
            {
                found.Value.file.Name = newName;
            }
            return result;
        });

        api.MapPost("DeleteFile", (DeleteArgs a, StubState s) =>
        {
            var found = _find(s, a.FullName);
            if (found == null)
            {
                return new CommandResponse().Error("Файл не найден");
            }
            found.Value.folder.Files.Remove(found.Value.file);
            return new CommandResponse();
        });
    }

    static (StoreFolder folder, StoreFileRecord file)? _find(StubState s, string fullName)
    {
        var parts = fullName?.Split('/', 3);
        if (parts?.Length != 3 || !s.StoreFolders.TryGetValue(parts[0], out var folders))
        {
            return null;
        }
        var folder = folders.FirstOrDefault(f => f.Name == parts[1]);
        var file = folder?.Files.FirstOrDefault(f => f.Name == parts[2]);
        return file == null ? null : (folder, file);
    }

    static void _checkName(string fileName, StoreFolder folder, BaseError errors)
    {
        var name = fileName?.Trim() ?? string.Empty;
        if (Path.GetFileNameWithoutExtension(name).Length == 0)
        {
            errors.SetSummaryError("Укажите имя файла");
        }
        else if (name.IndexOfAny(_badNameChars) >= 0)
        {
            errors.SetSummaryError("Имя файла содержит недопустимые символы");
        }
        else if (folder.Files.Any(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
        {
            errors.SetSummaryError("Файл с таким именем уже есть в папке");
        }
    }
}

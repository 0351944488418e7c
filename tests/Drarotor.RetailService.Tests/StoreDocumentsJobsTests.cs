/*
 * Drives the store documents screens through the shell on NetworkTestContext. It browses, searches
 * and previews a folder, checks the screen for an employee without a store, and uploads and
 * deletes files. JS interop's WebPlatform.pickFile is stubbed per accept filter. Results are
 * checked in both the rendered list and ServerState.StoreFolders.
 */
using Bunit;
using Drarotor.RetailService.Common.Domain.Files;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using StoreFilePage = Drarotor.RetailService.Mobile.Components.Pages.StoreFile.Index;

namespace Drarotor.RetailService.Tests;

public class StoreDocumentsJobsTests : NetworkTestContext
{
    /// <summary>
    /// Matches only an open sheet inside the page the shell shows now.
    /// </summary>
    private const string Sheet = Shown + " .dialog_overlay_show";

    /// <summary>
    /// Work → "Документы" → the folder; returns the shell.
    /// </summary>
    private async Task<IRenderedComponent<ShellPage>> _openFolderAsync(string folder)
    {
        var shell = await OpenWorkAsync("Документы");
        // The folder list must be loaded, in this order, before a folder can be tapped.
        shell.Until(() => Assert.Equal(["Приказы", "Инструкции", "Акты"], shell.FindAll($"{Shown} .touch .text_overflow > span").Select(s => s.TextContent)));
        await shell.ClickAsync($"{Shown} .touch:contains('{folder}')");
        // The folder's h4 title shows that its page has loaded before the shell is returned.
        shell.Until(() => Assert.Equal(folder, shell.Find($"{Shown} h4").TextContent));
        return shell;
    }

    /// <summary>
    /// File names sit under the same selector as the folder names.
    /// </summary>
    private static string[] _files(IRenderedComponent<ShellPage> shell) =>
        shell.FindAll($"{Shown} .touch .text_overflow > span").Select(s => s.TextContent).ToArray();

    [Fact]
    public async Task Job23_BrowseAndPreviewStoreDocuments()
    {
        var shell = await _openFolderAsync("Приказы");
        shell.Until(() => Assert.Equal(["График работы.png", "Приказ №15.png"], _files(shell)));

        // The search filters the folder by name, on the page.
        await shell.ChangeAsync($"{Shown} input[placeholder='Строка поиска']", "приказ");
        // No wait is needed: filtering runs on the page, so the list is final once ChangeAsync
        // returns.
        Assert.Equal(["Приказ №15.png"], _files(shell));

        await shell.ClickAsync($"{Shown} .touch:contains('Приказ №15.png')");
        Assert.Equal("Приказ №15.png", shell.Find($"{Sheet} h2").TextContent);
        // The preview image is inlined as a data URI.
        Assert.StartsWith("data:image/", shell.Find($"{Sheet} img").GetAttribute("src"));
        await shell.ClickAsync($"{Sheet} button:contains('Ок')");
        Assert.Empty(shell.FindAll(Sheet));
    }

    [Fact]
    public async Task Job23_NoStore_DocumentsAreNotShown()
    {
        await SignInAsync();
        // After clearing the shop code, RefreshState must run so the app's cached employee has no
        // store before the page renders.
        ServerState.Employees.Single(e => e.Profile.EmployeeCode == "00012345").Profile.ShopCode = null;
        await StateManager.RefreshState();
        var page = Render<StoreFilePage>();

        Assert.Contains("У Вас нет возможности просмотра документов магазина, т.к. Вы не привязаны к магазину", page.Markup);
        Assert.Empty(page.FindAll(".touch"));
    }

    [Fact]
    public async Task Job24_UploadOrDeleteStoreDocument()
    {
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", "image/*").SetResult(new FileItem { Name = "scan.png", ContentType = "image/png", Data = TestFiles.Png() });
        JSInterop.Setup<FileItem>("WebPlatform.pickFile", "").SetResult(new FileItem { Name = "act.pdf", ContentType = "application/pdf", Data = "%PDF-1.4"u8.ToArray() });
        var shell = await _openFolderAsync("Акты");
        var folder = ServerState.StoreFolders["4101"].Single(f => f.Name == "Акты");

        // A photo from the gallery, under a name of the employee's choice.
        await shell.ClickAsync($"{Shown} button:has(.la-image)");
        // The proposed name defaults to the employee code.
        Assert.Equal("00012345", shell.Find($"{Sheet} input[type=text]").GetAttribute("value"));
        await shell.ChangeAsync($"{Sheet} input[type=text]", "Акт приёмки");
        await shell.ClickAsync($"{Sheet} button:contains('Отправить файл')");
        // The stored name ends in .jpg although the picked file is a PNG.
        shell.Until(() => Assert.Equal(["Акт приёмки.jpg"], _files(shell)));

        // A document keeps its own extension; the name counts the files already there.
        await shell.ClickAsync($"{Shown} button:has(.la-file)");
        // One file is already in the folder, so the proposed name gets " (1)".
        Assert.Equal("00012345 (1)", shell.Find($"{Sheet} input[type=text]").GetAttribute("value"));
        await shell.ClickAsync($"{Sheet} button:contains('Отправить файл')");
        shell.Until(() => Assert.Contains("00012345 (1).pdf", _files(shell)));
        // The server holds the picked bytes unchanged.
        Assert.Equal("%PDF-1.4"u8.ToArray(), ServerState.GetFile(folder.Files.Single(f => f.Name == "00012345 (1).pdf").FileId).Bytes);

        // An empty name goes to the server: its message on the page, the sheet closed, nothing added.
        await shell.ClickAsync($"{Shown} button:has(.la-image)");
        await shell.ChangeAsync($"{Sheet} input[type=text]", "");
        await shell.ClickAsync($"{Sheet} button:contains('Отправить файл')");
        shell.Until(() => Assert.Contains("Укажите имя файла", shell.Find(Shown).TextContent));
        Assert.Empty(shell.FindAll(Sheet));
        // Two files means the jpg and the pdf; the refused upload added none.
        Assert.Equal(2, folder.Files.Count);

        // Delete after the confirmation.
        await shell.ClickAsync($"{Shown} .touch:contains('Акт приёмки.jpg')");
        await shell.ClickAsync($"{Sheet} button:contains('Удалить')");
        Assert.Contains("Вы уверены, что хотите удалить файл?", shell.Find(Sheet).TextContent);
        await shell.ClickAsync($"{Sheet} button:contains('Да')");
        // Only the confirmed delete removes the file, both on screen and in the server's folder.
        shell.Until(() => Assert.Equal(["00012345 (1).pdf"], _files(shell)));
        Assert.Equal(["00012345 (1).pdf"], folder.Files.Select(f => f.Name));
    }
}

/*
 * Lets the user attach a photo to each pawn item that has no file yet, then sends them all to the
 * API in one command. Initialization builds that command from the items passed in. Photo selection
 * and update events fill in the bytes for each item code. Saving stays disabled until every item
 * has bytes. Saving raises OnSaved through the response handler.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Pages.PawnPzForPhotos.Classes;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Commands;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using ZXing;
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Components.Pages.PawnPzForPhotos.Components;

public partial class PawnAddPzPhotos : ComponentBase
{
    [Inject]
    private IStateManager StateManager { get; set; }
    [Inject]
    private HttpClient HttpClient { get; set; }
    [Inject]
    private INotifierService NotifierService { get; set; }

    [Parameter]
    public PawnPzForPhotoPzItems Items { get; set; }

    [Parameter]
    public EventCallback OnSaved { get; set; }

    [Parameter]
    public EventCallback OnCancel { get; set; }

    private PawnPzForPhotoClient _apiClient;
    private Dictionary<string, List<string>> _errors;
    /// <summary>
    /// Starts true so saving is blocked until every item has a photo.
    /// </summary>
    private bool _isDisableSave = true;

    protected override void OnInitialized()
    {
        NotifierService.ShowLoader();
        _apiClient = new PawnPzForPhotoClient(HttpClient);

        // Only items with a null FileId get an entry, so items that already have a photo are not
        // sent again.
        _addPhotosCommand = new AddPzPhotosCommand
        {
            ZbCode = Items.ZbCode,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            PzItems = Items.Items.Where(it => it.FileId == null).Select(it => new PawnPzForPhotoSendData 
            { 
                PzCode = it.PzCode
            }).ToList()
        };

        base.OnInitialized();
        NotifierService.HideLoader();
    }

    private AddPzPhotosCommand _addPhotosCommand;

    private void _onSelectedPhoto(PawnPzForPhotoSendData sendData)
    {
        // Removing by PzCode before adding keeps one entry per code. For example, with A and B
        // unset, selecting A leaves B then A, and saving stays disabled while B's bytes are null.
        _addPhotosCommand.PzItems.RemoveAll(pz => pz.PzCode == sendData.PzCode);
        _addPhotosCommand.PzItems.Add(sendData);
        _isDisableSave = _addPhotosCommand.PzItems.Any(pz => pz.Bytes is null);
    }

    private void _onUpdatePhoto(PawnPzOnUpdatePhoto data)
    {
        // Changes the bytes of an existing entry in place. An unknown code is ignored.
        var pzItem = _addPhotosCommand.PzItems.FirstOrDefault(pz => pz.PzCode == data.PzCode);
        if(pzItem is not null) 
            pzItem.Bytes = data.FileBytes;
    }

    private async Task _onSave()
    {
        NotifierService.ShowLoader();
        var response = await StateManager.ExecApi(() => _apiClient.AddPzPhotosAsync(_addPhotosCommand));
        var command = new CommandResponse();
        // The command and error dictionary are passed by ref so HandleResponse can set them. The
        // callback it receives raises OnSaved.
        response.HandleResponse(ref command, ref _errors, async () =>
        {
            await OnSaved.InvokeAsync();
        });
        NotifierService.HideLoader();
    }

    private async Task _onCancel() =>
        await OnCancel.InvokeAsync();
}

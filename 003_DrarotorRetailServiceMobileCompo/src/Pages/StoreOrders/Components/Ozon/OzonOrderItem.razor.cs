/*
 * Loads and shows thumbnails for an Ozon store order's positions. Unless IsHome is set,
 * initialization sends the sap code of every position in Item to the API in one query, wrapped by
 * StateManager.ExecApi. Each returned file is resized and stored as a base64 string in _photos,
 * keyed by sap code. _isLoadImages is true while this runs. _stateClass picks the CSS class for
 * the order's state text.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.Files;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components.Ozon
{
    public partial class OzonOrderItem : ComponentBase
    {
        /// <summary>
        /// Sap code to base64 image. It starts empty and is filled once per component instance,
        /// because _loadImages runs only from OnInitializedAsync.
        /// </summary>
        private Dictionary<string, string> _photos = new();
        private Dictionary<string, List<string>>? _errors;
        private bool _isLoadImages = false;


        [Inject] private StoreOrdersClient ApiClient { get; set; } = null!;
        [Inject] private IStateManager StateManager { get; set; } = null!;
        [Inject] private IPlatformDeviceService PlatformDeviceService { get; set; } = null!;
        
        
        [Parameter] public OzonStoreOrderDto? Item { get; set; }
        [Parameter] public StoreOrderConstantsDto? StoreOrderConstants { get; set; }
        [Parameter] public bool IsHome { get; set; } = false;
        private const int _imageSize = 256;

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Item must be set when IsHome is false, since _loadImages dereferences it with the
            // null-forgiving operator.
            if (!IsHome)
                await _loadImages();
        }

        private async Task _loadImages()
        {
            _isLoadImages = true;
            var sapCodes = Item!.OrderPositions.Select(im => im.SapCode).ToList();
            var command = new GetImageBytesBySapCodesQuery()
            {
                SapCodes = sapCodes,
            };
            var response = await StateManager.ExecApi(() => ApiClient.GetImageBytesBySapCodesAsync(command));
            var result = new ImageBytesBySapCodes();
            // The result and _errors are passed by ref, and _photos is filled only inside the
            // callback.
            response.HandleResponse(
                ref result,
                ref _errors,
                () =>
                {
                    foreach (var (sapCode, fileBytes) in response.Item!.PhotoFiles)
                    {
                        // Images are resized to _imageSize (256) with 75 as the third argument
                        // before encoding, which keeps the base64 strings small.
                        var bytes = PlatformDeviceService.ResizeImage(fileBytes, _imageSize, 75);
                        _photos.Add(sapCode, bytes.ToBase64String()!);
                    }
                }
            );

            _isLoadImages = false;
        }

        /// <summary>
        /// CreatePackageError gets "text_warning"; every other state, including null, gets
        /// "text_description".
        /// </summary>
        private string _stateClass(StoreOrderStateEnum? type) =>
            type is StoreOrderStateEnum.CreatePackageError
                ? "text_warning"
                : "text_description";
    }
}

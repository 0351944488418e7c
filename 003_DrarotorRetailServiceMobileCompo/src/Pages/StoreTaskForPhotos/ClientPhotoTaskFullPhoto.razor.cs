/*
 * Backs a full-size photo view: it shows the photo passed in by its parent and hands hide and
 * rotate requests back as callbacks, keeping no state, so the parent does the actual rotating or
 * hiding.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreTaskForPhotos
{
    public partial class ClientPhotoTaskFullPhoto : ComponentBase
    {
        [Parameter]
        public ClientPhotoTaskFile? Photo { get; set; }

        [Parameter]
        public required EventCallback OnHide { get; set; }

        [Parameter]
        public EventCallback OnRotateLeft { get; set; }

        [Parameter]
        public EventCallback OnRotateRight { get; set; }

        private async Task _hideAsync() => await OnHide.InvokeAsync();
        /// <summary>
        /// If a rotate callback was never set, invoking it completes without doing anything.
        /// </summary>
        private async Task _rotateLeft() => await OnRotateLeft.InvokeAsync();
        private async Task _rotateRight() => await OnRotateRight.InvokeAsync();
    }
}

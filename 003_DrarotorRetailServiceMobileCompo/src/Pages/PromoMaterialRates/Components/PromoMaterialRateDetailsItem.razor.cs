/*
 * Blazor component that shows one promo material rate answer: its title, a low-quality photo
 * fetched when the component initializes and, if the answer has a PhotoId, the latest tickets
 * linked to that photo with controls to refresh the list or to link a newly typed ticket code.
 * Refresh and link send a command through StateManager.ExecApi and, on success, call _loadTickets,
 * which replaces Item.JiraTickets and recomputes the per-photo sync time shown as a coloured
 * badge. The API calls share the _errors field, and after each call a null value means success. In
 * the link, refresh and ticket-loading paths a non-null value sets the popup type and opens the
 * PopUpForm, which lists the "summary" messages from _errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Components.Services;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.PromoMaterialRates.Components
{
    public class PromoMaterialRateDetailsItem: ShellNavigationPageBase
    {
        /// <summary>
        /// Number of most recent tickets requested in each _loadTickets call.
        /// </summary>
        private const int _ticketsCount = 15;
        
        /// <summary>
        /// Filled by the element-reference capture on the ticket input during render, and used by
        /// _onFocusTicket to select the input's text.
        /// </summary>
        private ElementReference _ticketInput;

        /// <summary>
        /// Maps a photo id to the oldest Synced time among its loaded tickets. A missing key means
        /// there are no tickets, and the render then skips the "as of" line.
        /// </summary>
        private Dictionary<int, DateTime> _ticketsLastSync = new Dictionary<int, DateTime>();

        /// <summary>
        /// Normalized ticket code from the input. While it is null or whitespace, the link button
        /// is disabled.
        /// </summary>
        private string? _ticketCode = null;

        /// <summary>
        /// Selects which body the shared popup renders. Only FailedToHandleOperationWithPhotoItem
        /// has content here.
        /// </summary>
        private PromoMaterialRatePopUpType _promoMaterialRatePopUpType;

        /// <summary>
        /// Written by every API call through HandleResponse. Null after a call is read as success;
        /// otherwise the "summary" entry feeds the error popup.
        /// </summary>
        private Dictionary<string, List<string>>? _errors;

        private PromoMaterialRatePhoto _showcaseRatePhoto = new PromoMaterialRatePhoto();

        [Inject]
        private PromoMaterialRateClient ApiClient { get; set; } = null!;

        [Inject]
        private JsWrapperService JsWrapperService { get; set; } = null!;

        [Parameter]
        public PromoMaterialRatePhotoAnswer? Item { get; set; }

        /// <summary>
        /// The photo loads before the sync time is computed. Both read Item, so Item, and
        /// Item.FileId for the cast in _loadImage, must be set by then.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            _showcaseRatePhoto = await _loadImage();
            if (Item!.PhotoId != null)
            {
                // Seeds the badge from whatever tickets came in with the Item parameter, without
                // an API call.
                _updateTicketsSyncTime((int)Item.PhotoId);
            }
        }

        /// <summary>
        /// The loader is hidden in finally, so an exception from the API call cannot leave it
        /// showing.
        /// </summary>
        private async Task _linkTicket(int photoId)
        {
            NotifierService.ShowLoader();
            try
            {
                var command = new LinkTicketCommand()
                {
                    TicketNum = _ticketCode,
                    PromoMaterialRatePhotoId = photoId,
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode(),
                };
                (await StateManager.ExecApi(() => ApiClient.LinkTicketAsync(command)))
                    .HandleResponse(ref _errors);
                // On success the input is cleared first, which disables the link button again, and
                // then the list is reloaded so the new ticket appears.
                if (_errors == null)
                {
                    _resetTicketInput();
                    await _loadTickets(photoId);
                }
                else
                {
                    _openErrorPopup();
                }
            }
            finally
            {
                NotifierService.HideLoader();
            }
        }

        private async Task _refreshTickets(int photoId)
        {
            // The typed code is discarded before the refresh, even if the refresh later fails.
            _resetTicketInput();
            NotifierService.ShowLoader();
            try
            {
                var command = new RefreshTicketsCommand()
                {
                    PromoMaterialRatePhotoId = photoId,
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode(),
                };
                (await StateManager.ExecApi(() => ApiClient.RefreshTicketsAsync(command)))
                .HandleResponse(ref _errors);
                if (_errors == null)
                {
                    await _loadTickets(photoId);
                }
                else
                {
                    _openErrorPopup();
                }
            }
            finally
            {
                NotifierService.HideLoader();
            }
        }

        /// <summary>
        /// Shows no loader of its own and relies on its callers for that. Success replaces the
        /// whole ticket array and then updates the sync time from the new tickets.
        /// </summary>
        private async Task _loadTickets(int photoId)
        {
            GetMaterialRateLastTicketsQuery command = new GetMaterialRateLastTicketsQuery()
            {
                PromoMaterialPhotoId = photoId,
                Count = _ticketsCount,
            };
            var response = await StateManager.ExecApi(() => ApiClient.GetLastTicketsAsync(command));
            PromoMaterialRateTicketsResponse result = new PromoMaterialRateTicketsResponse();
            // The result and _errors are passed by ref, so the helper can replace the empty
            // response and report failure in one call.
            response.HandleResponse(ref result, ref _errors);
            if (_errors == null)
            {
                Item!.JiraTickets = result!.Data!.ToArray();
                _updateTicketsSyncTime(photoId);
            }
            else
            {
                _openErrorPopup();
            }
        }

        /// <summary>
        /// Requests a low-quality version of the file. Any error is left in _errors, but this path
        /// opens no popup; the image is simply not drawn when PhotoFileString is null.
        /// </summary>
        private async Task<PromoMaterialRatePhoto?> _loadImage()
        {
            var command = new GetPromoMaterialRatePhotoQuery
            {
                FileId = (int)Item!.FileId!,
                LowQuality = true,
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode(),
            };
            PromoMaterialRatePhoto showcaseRatePhoto = new PromoMaterialRatePhoto();
            (await StateManager.ExecApi(() => ApiClient.GetPromoMaterialPhotoAsync(command)))
                .HandleResponse(ref showcaseRatePhoto, ref _errors);
            return showcaseRatePhoto;
        }

        /// <summary>
        /// The oldest Synced value is kept so the badge reflects the stalest ticket. For example,
        /// tickets synced at 08:00 and 14:00 store 08:00. A null or empty ticket array removes the
        /// entry.
        /// </summary>
        private void _updateTicketsSyncTime(int photoId)
        {
            if (Item?.JiraTickets?.Length > 0)
            {
                _ticketsLastSync[photoId] = Item.JiraTickets.Min(x => x.Synced);
            }
            else
            {
                _ticketsLastSync.Remove(photoId);
            }
        }

        private async Task _onFocusTicket()
        {
            await JsWrapperService.SelectText(_ticketInput);
        }

        private async Task _copyTextToClipboard(string text)
        {
            await JsWrapperService.CopyTextToClipboard(text);
        }

        private void _resetTicketInput()
        {
            _ticketCode = null;
        }

        private void _openErrorPopup()
        {
            _promoMaterialRatePopUpType = PromoMaterialRatePopUpType.FailedToHandleOperationWithPhotoItem;
            OpenPopUpForm();
        }

        /// <summary>
        /// Uses the indexer, so the photo id must already be in _ticketsLastSync. The render only
        /// calls this inside the TryGetValue branch. Example ages: 5 h returns an empty string, 13
        /// h returns "badge small warning", 30 h returns "badge small fault".
        /// </summary>
        private string _getTicketsLastSyncClass(int photoId)
        {
            TimeSpan ts = DateTime.Now - _ticketsLastSync[photoId];
            string? warningKind = ts > TimeSpan.FromDays(1) ? "fault" : ts > TimeSpan.FromHours(12) ? "warning" : null;
            return warningKind != null ? $"badge small {warningKind}" : string.Empty;
        }

        private void _onInputTicket(ChangeEventArgs args)
        {
            // Removes every space and upper-cases the code, so "sr 12 34" becomes "SR1234".
            _ticketCode = args?.Value.ToString().Replace(" ", "").ToUpper();
        }

        /// <summary>
        /// Sequence numbers are fixed per source position, and Blazor's diff relies on them. Inside
        /// the loop, numbers 57–80 repeat for each ticket by design, so keep numbers constant and
        /// unique per position when editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");
            if (Item != null)
            {
                builder.OpenElement(2, "h4");
                builder.AddAttribute(3, "class", "align_center");
                builder.AddContent(4, Item.PromoMaterialNumber);
                builder.AddContent(5, " - ");
                builder.AddContent(6, Item.PromoMaterialName);
                builder.CloseElement();
                builder.AddMarkupContent(7, "\r\n        <div class=\"separate_bottom_light indent\"></div>");

                if (_showcaseRatePhoto?.PhotoFileString != null)
                {
                    builder.OpenElement(8, "div");
                    builder.AddAttribute(9, "class", "outside_image_container");
                    builder.OpenElement(10, "img");
                    builder.AddAttribute(11, "src", _showcaseRatePhoto?.PhotoFileString);
                    builder.AddAttribute(12, "style", "width: 100%");
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "content_body_small indent_bottom");
                if (Item.PhotoId.HasValue)
                {
                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", "form_control indent content_body");

                    builder.OpenElement(17, "div");
                    builder.AddAttribute(18, "class", "row");
                    builder.AddMarkupContent(19, "<div class=\"col_10 center_content_vertically\">Последние заявки:</div>\r\n                        ");
                    builder.OpenElement(20, "div");
                    builder.AddAttribute(21, "class", "col_2 align_right");
                    builder.OpenElement(22, "button");
                    // The lambda reads Item.PhotoId when clicked, not when rendered.
                    builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _refreshTickets(Item.PhotoId.Value)));
                    builder.AddAttribute(24, "class", "button_small button_link");
                    builder.AddMarkupContent(25, "<i class=\"las la-redo-alt\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    // Drawn only when tickets exist for this photo, as _updateTicketsSyncTime
                    // removes the key otherwise.
                    if (_ticketsLastSync.TryGetValue(Item.PhotoId.Value, out DateTime lastSync))
                    {
                        builder.OpenElement(26, "div");
                        builder.AddAttribute(27, "class", "text_description indent_bottom");
                        builder.OpenElement(28, "small");
                        builder.OpenElement(29, "span");
                        builder.AddAttribute(30, "class", _getTicketsLastSyncClass(Item.PhotoId.Value));
                        builder.AddMarkupContent(31, "Актуально на ");
                        builder.AddContent(32, lastSync.ToString("d MMM HH:mm"));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    builder.OpenElement(33, "div");
                    builder.AddAttribute(34, "class", "row");
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "col_9");
                    builder.OpenElement(37, "input");
                    builder.AddAttribute(38, "type", "text");
                    builder.AddAttribute(39, "autocomplete", "off");
                    // Reacts on every keystroke through oninput, so the link button's disabled
                    // state updates while typing.
                    builder.AddAttribute(40, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, _onInputTicket));
                    builder.AddAttribute(41, "placeholder", "SR-XXXX");
                    builder.AddAttribute(42, "title", "Введите номер созданной заявки в Service Desk");
                    builder.AddAttribute(43, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, () => _onFocusTicket()));
                    // The reference is valid only after this element has rendered, which is always
                    // true by the time the user can focus it.
                    builder.AddElementReferenceCapture(44, value => _ticketInput = value);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(45, "\r\n                        ");
                    builder.OpenElement(46, "div");
                    builder.AddAttribute(47, "class", "col_3");
                    builder.OpenElement(48, "button");
                    builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _linkTicket(Item.PhotoId.Value)));
                    // With a boolean false, Blazor omits the disabled attribute and the button
                    // becomes clickable.
                    builder.AddAttribute(50, "disabled", string.IsNullOrWhiteSpace(_ticketCode));
                    builder.AddAttribute(51, "class", "button_active float_right");
                    builder.AddMarkupContent(52, "<i class=\"las la-plus-circle\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    if (Item.JiraTickets?.Any() == true)
                    {
                        builder.OpenElement(53, "div");
                        builder.AddAttribute(54, "class", "indent");
                        builder.OpenElement(55, "ul");
                        builder.AddAttribute(56, "style", "overflow-y: auto;");
                        // Each foreach iteration has its own ticket variable, so each link's click
                        // handler copies its own ticket's Code.
                        foreach (var ticket in Item.JiraTickets)
                        {
                            builder.OpenElement(57, "li");
                            builder.AddAttribute(58, "class", "indent_bottom separate_top_light");
                            builder.OpenElement(59, "div");
                            builder.AddAttribute(60, "class", "indent indent_bottom_small");
                            builder.OpenElement(61, "a");
                            builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _copyTextToClipboard(ticket.Code)));
                            builder.AddContent(63, "[");
                            builder.AddContent(64, ticket.Code);
                            builder.AddContent(65, "] ");
                            builder.AddContent(66, ticket.Header);
                            builder.CloseElement();
                            builder.CloseElement();
                            // The asterisk pairs with the footnote rendered after the list, which
                            // appears only when at least one ticket has this flag.
                            if (ticket.IsFromAnotherTask)
                            {
                                builder.AddMarkupContent(67, "<b class=\"text_error\"> *</b>");
                            }
                            builder.OpenElement(68, "small");
                            builder.AddAttribute(69, "class", "text_description");
                            builder.AddMarkupContent(70, "от ");
                            builder.AddContent(71, ticket.Created.ToShortDateString());
                            builder.AddContent(72, " (");
                            builder.AddContent(73, ticket.Author);
                            builder.AddContent(74, ") - ");
                            builder.OpenElement(75, "span");
                            builder.AddAttribute(76, "class", ticket.IsDone ? "text_success" : "text_description");
                            builder.AddContent(77, ticket.Status);
                            builder.CloseElement();
                            builder.AddContent(78, " (");
                            // An empty string is shown when the ticket has no Updated value,
                            // leaving empty parentheses.
                            builder.AddContent(79, ticket.Updated.HasValue ? ticket.Updated.Value.ToString("d MMM HH:mm") : "");
                            builder.AddContent(80, ")");
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.AddMarkupContent(81, "<div class=\"indent text_description\">Нет заявок</div>");
                    }
                    // Closes the form_control block opened for the PhotoId case.
                    builder.CloseElement();

                    if (Item.JiraTickets?.Any(x => x.IsFromAnotherTask) == true)
                    {
                        builder.OpenElement(82, "div");
                        builder.AddAttribute(83, "class", "indent");
                        builder.OpenElement(84, "small");
                        builder.AddMarkupContent(85, "<b class=\"text_error\">*</b> - отмечены заявки из других заданий по ");
                        builder.OpenElement(86, "i");
                        builder.AddAttribute(87, "title", Item.PromoMaterialName);
                        builder.AddMarkupContent(88, "этому типу");
                        builder.CloseElement();
                        builder.AddMarkupContent(89, " рекламы магазина\r\n                        ");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                // Closes the content_body_small div, which is rendered even when there is no
                // PhotoId.
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(90, "\r\n");

            // The popup is always part of the tree, and ShowPopUpForm from the base class controls
            // whether it is visible.
            builder.OpenComponent<PopUpForm>(91);
            builder.AddComponentParameter(92, "ShowDialog", ShowPopUpForm);
            builder.AddAttribute(93, "Body", (RenderFragment)(popUpBuilder =>
            {
                if (_promoMaterialRatePopUpType == PromoMaterialRatePopUpType.FailedToHandleOperationWithPhotoItem)
                {
                    popUpBuilder.OpenElement(94, "div");
                    popUpBuilder.AddAttribute(95, "class", "align_center content_body_small");
                    popUpBuilder.OpenElement(96, "div");
                    popUpBuilder.AddAttribute(97, "class", "indent_bottom");
                    // Only the "summary" key is shown. Field-level entries in _errors are not
                    // rendered here.
                    if (_errors != null && _errors.TryGetValue("summary", out var summary) && summary != null && summary.Any())
                    {
                        popUpBuilder.OpenElement(98, "div");
                        popUpBuilder.AddAttribute(99, "class", "content_header");
                        foreach (var message in summary)
                        {
                            popUpBuilder.OpenElement(100, "h5");
                            popUpBuilder.AddContent(101, message);
                            popUpBuilder.CloseElement();
                        }
                        popUpBuilder.CloseElement();
                    }
                    popUpBuilder.CloseElement();
                    popUpBuilder.AddMarkupContent(102, "\r\n                ");
                    popUpBuilder.OpenElement(103, "button");
                    popUpBuilder.AddAttribute(104, "class", "button_active form_control");
                    // Closing only hides the popup. _errors keeps its value until the next API
                    // call overwrites it.
                    popUpBuilder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePopUpForm));
                    popUpBuilder.AddMarkupContent(106, " Закрыть ");
                    popUpBuilder.CloseElement();
                    popUpBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
        }
    }
}

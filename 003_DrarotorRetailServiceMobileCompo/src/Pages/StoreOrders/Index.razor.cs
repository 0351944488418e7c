/*
 * Displays the current shop's online orders, Ozon ones and regular ones, in a mobile page and
 * opens an order's positions page when a row is tapped. Order constants and the order list are
 * fetched together by _reloadItems, which runs on first init, whenever the notifier raises
 * StoreOrderChanged, and when the header's refresh button is pressed. The route parameter, when it
 * carries an order number, goes straight to that order's positions page. _renderBody draws errors,
 * the order rows, or an empty message from the shared _items, _errors and _storeOrderConstants
 * fields.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components;
using Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components.Ozon;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Common.Domain.StoreOrders;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders
{
    public class Index: ShellNavigationPageBase
    {
        [Inject] private StoreOrdersClient ApiClient { get; set; }
        /// <summary>
        /// Stays null until the first load finishes; while null, the body renders neither rows nor
        /// the empty message.
        /// </summary>
        private StoreOrderItems _items;

        /// <summary>
        /// When non-null, the body shows these errors instead of any orders.
        /// </summary>
        private Dictionary<string, List<string>> _errors;
        private StoreOrderConstantsDto _storeOrderConstants;
        
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            NotifierService.StoreOrderChanged += _onOrderChanged;
            
            await _reloadItems();
        }

        /// <summary>
        /// Remembers the last order number taken from Param, so a later parameter set with the same
        /// number does not navigate again.
        /// </summary>
        private int? _id;

        protected override async Task OnParametersSetAsync()
        {
            var paramNumber = (int?)Param;
            // Example: Param 15 with _id null opens order 15; a second call with 15 does nothing;
            // a call with 16 opens 16.
            if (paramNumber is not null && _id != paramNumber)
            {
                _id = paramNumber;
                
                // Only the regular positions page is opened from the parameter, never the Ozon
                // one.
                _openItem(_id.Value);
            }
            
            await base.OnParametersSetAsync();
        }

        private async Task _reloadItems()
        {
            try
            {
                NotifierService.ShowLoader();
                
                var command = new GetStoreOrderConstantsQuery()
                {
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode()
                };
            
                var response = await StateManager.ExecApi(() => ApiClient.GetConstantsAsync(command));
                // Both fields are passed by ref so the call can assign them directly.
                response.HandleResponse(ref _storeOrderConstants, ref _errors);
                
                // Orders are fetched after the constants, so each row receives the constants from
                // this same reload.
                var items = await _loadItems();
                
                // Rendering once with _items null removes every row component before the new list
                // is drawn, so rows are built from scratch rather than patched onto the old ones.
                _items = null;
                
                // InvokeAsync lets this run from the event handler as well as from the renderer's
                // own context.
                await InvokeAsync(StateHasChanged);
                
                _items = items;
                await InvokeAsync(StateHasChanged);
            }
            finally
            {
                // Runs even when a call throws, so the loader is hidden; the exception still
                // reaches the caller.
                NotifierService.HideLoader();
            }
        }

        /// <summary>
        /// async void because this is an event handler. An exception thrown from _reloadItems here
        /// reaches no caller. The subscription made in OnInitializedAsync is removed in Dispose.
        /// </summary>
        private async void _onOrderChanged(object obj, EventArgs eventArgs)
        {
            await _reloadItems();
        }

        public override void Dispose()
        {
            NotifierService.StoreOrderChanged -= _onOrderChanged;
            base.Dispose();
        }
        
        /// <summary>
        /// With no shop code, no API call is made and a newly constructed StoreOrderItems is
        /// returned.
        /// </summary>
        private async Task<StoreOrderItems> _loadItems()
        {
            var items = new StoreOrderItems();
            
            if (string.IsNullOrEmpty(StateManager.GetShopCode()))
            {
                return items;
            }
            
            // Only orders in the New and ZasymledComplete states are requested.
            var r = await StateManager.ExecApi(() =>
                ApiClient.GetListAsync(new GetOrdersQuery()
                {
                    StoreConsCode = StateManager.GetShopCode(),
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreOrderStates = new List<StoreOrderStateEnum>()
                    {
                        StoreOrderStateEnum.New,
                        StoreOrderStateEnum.ZasymledComplete
                    }
                }));
            
            r.HandleResponse(ref items, ref _errors);
                
            return items;
        }
        
        private void _openItem(int orderNum)
        {
            GoTo("storeOrderPositions", orderNum);
        }
        
        private void _openOzonItem(int orderNum)
        {
            GoTo("ozonStoreOrderPositions", orderNum);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HeaderPage>(0);
            builder.AddComponentParameter(1, "CanBack", CanGoBack);
            builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, new Action(GoBack)));
            // The refresh button reuses the full reload, constants included.
            builder.AddComponentParameter(3, "OnRefreshClick", EventCallback.Factory.Create(this, new Func<Task>(_reloadItems)));
            builder.AddComponentParameter(4, "TopHeaderCaption", "Интернет заказы");
            builder.AddComponentParameter(5, "Header1Caption", "Интернет заказы");
            builder.AddAttribute(6, "Body", new RenderFragment(_renderBody));
            builder.CloseComponent();
        }

        private void _renderBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(7, "div");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "container indent no_overflow");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "panel_light");

            // Errors take precedence over any orders still held in _items.
            if (_errors != null)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "content_body");
                builder.OpenComponent<SummaryError>(14);
                builder.AddComponentParameter(15, "Errors", _errors);
                builder.CloseComponent();
                builder.CloseElement();
            }
            else if (_items?.StoreOrders?.Count > 0 || _items?.OzonStoreOrders?.Count > 0)
            {
                // Shared across both loops: only the very first row drawn lacks indent_half, e.g.
                // with one Ozon and two regular orders only the Ozon row is unindented.
                var isFirst = true;

                foreach (var item in _items.OzonStoreOrders ?? Enumerable.Empty<OzonStoreOrderDto>())
                {
                    // Sequence numbers are fixed per source position and repeat on every
                    // iteration, as Blazor's diffing expects.
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "content_body_small separate_bottom_light touch " + (isFirst ? "" : "indent_half"));
                    // Each iteration's item is captured separately, so each row opens its own
                    // order, by Id.
                    builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _openOzonItem(item.Id)));
                    builder.OpenComponent<OzonOrderItem>(19);
                    builder.AddComponentParameter(20, "Item", item);
                    builder.AddComponentParameter(21, "StoreOrderConstants", _storeOrderConstants);
                    builder.CloseComponent();
                    builder.CloseElement();
                    isFirst = false;
                }

                foreach (var item in _items.StoreOrders ?? Enumerable.Empty<StoreOrderDto>())
                {
                    builder.OpenElement(22, "div");
                    builder.AddAttribute(23, "class", "content_body_small separate_bottom_light touch " + (isFirst ? "" : "indent_half"));
                    // Regular orders are opened by their Number text parsed as an integer, unlike
                    // Ozon rows, which use Id.
                    builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _openItem(int.Parse(item.Number))));
                    builder.OpenComponent<OrderItem>(25);
                    builder.AddComponentParameter(26, "Item", item);
                    builder.AddComponentParameter(27, "StoreOrderConstants", _storeOrderConstants);
                    builder.CloseComponent();
                    builder.CloseElement();
                    isFirst = false;
                }
            }
            else if (_items?.StoreOrders?.Count == 0 && _items.OzonStoreOrders?.Count == 0)
            {
                builder.AddMarkupContent(28, "<div class=\"content_body\"><h4 class=\"align_center content_body\"> Нет заказов </h4></div>");
            }

            // Closes the three divs opened at the start of the body.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

/*
 * A page for adding photos of pledged items: it finds items by a ZB code, then hands them to an
 * editor component. After setup, the user scans a code or types one and presses search. Either
 * path sets _zbCode and calls _getPzForPhotos, which sends a query through StateManager and passes
 * _items and _errors by reference to HandleResponse. BuildRenderTree then shows one of two views:
 * the scan and search form, or PawnAddPzPhotos. The editor's cancel and save callbacks both call
 * _clearItems, which returns the page to the form.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Pages.PawnPzForPhotos.Components;
using Drarotor.RetailService.Mobile.Components.Shared;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.PawnPzForPhotos;

public class Index : ShellNavigationPageBase
{
   [Inject] private HttpClient HttpClient { get; set; }
   /// <summary>
   /// When this is not null, the body shows the form with an error summary, even if _items is also
   /// set.
   /// </summary>
   private Dictionary<string, List<string>> _errors;
   /// <summary>
   /// Null means the scan and search form is shown; a value switches the body to the photo editor.
   /// </summary>
   private PawnPzForPhotoPzItems _items;
   /// <summary>
   /// Bound two-way to the number input, and also set by the scanner callback; it is cleared after
   /// a successful query.
   /// </summary>
   private string _zbCode;
   private PawnPzForPhotoClient _apiClient;

   protected override async Task OnInitializedAsync()
   {
      NotifierService.ShowLoader();
      // The client is built here from the injected HttpClient, so searches, which start only from
      // the rendered UI, always find it set.
      _apiClient = new(HttpClient);
      await StateManager.RefreshState();
      NotifierService.HideLoader();
      await base.OnInitializedAsync();
   }

   private void _scanBarcode()
   {
      // The scanner service calls _setScanResult back with the scanned text.
      NotifierService.ShowBarcodeScaner(_setScanResult);
   }

   private async Task _setScanResult(string text)
   {
      NotifierService.ShowLoader();
      _zbCode = text;
      await _getPzForPhotos();
      // The scan result comes through a service callback, not a Blazor EventCallback, so it gets
      // no automatic re-render; the explicit InvokeAsync(StateHasChanged) covers that.
      await InvokeAsync(StateHasChanged);
      NotifierService.HideLoader();
   }
   
   private async Task _searchByText()
   {
      NotifierService.ShowLoader();
      await _getPzForPhotos();
      NotifierService.HideLoader();
   }

   private async Task _getPzForPhotos()
   {
      // An empty or null code sends no request, so _items and _errors keep their values and only
      // the loader flashes.
      if (!string.IsNullOrEmpty(_zbCode))
      {
         // The query carries the employee and shop codes from StateManager and marks the mobile
         // source. On success the input is emptied; on error the items are dropped, so the form is
         // shown with the errors.
         var getMaterialByBarcodeQuery = new GetPzForPhotoFromSapQuery()
         {
            ZbCode = _zbCode,
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            IsMobileAppSource = true
         };
         
         (await StateManager.ExecApi(() => _apiClient.GetListAsync(getMaterialByBarcodeQuery)))
          .HandleResponse(ref _items, ref _errors,
             ifSuccess: () => { _zbCode = null; },
             ifError: () => { _clearItems(); });
      }
   }

   private void _clearItems()
   {
      _items = null;
      // Both cancel and save in the editor come here, so the device cache is cleared whenever the
      // page returns to the form.
      PlatformDeviceService.ClearCache();
   }

   /// <summary>
   /// Sequence numbers are fixed per call site and must stay unique and stable across renders so
   /// that the diff can match frames.
   /// </summary>
   protected override void BuildRenderTree(RenderTreeBuilder builder)
   {
      builder.OpenComponent<HeaderPage>(0);
      builder.AddComponentParameter(1, "CanBack", CanGoBack);
      builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
      builder.AddComponentParameter(3, "TopHeaderCaption", "Фото предметов залога");
      builder.AddComponentParameter(4, "Header1Caption", "Фото предметов залога");
      builder.AddAttribute(5, "Body", new RenderFragment(_buildBody));
      builder.CloseComponent();
   }

   private void _buildBody(RenderTreeBuilder builder)
   {
      builder.OpenElement(6, "div");
      builder.AddAttribute(7, "class", "container indent");

      // For example, a failed query leaves _errors set and _items null, so the form renders with a
      // SummaryError block above it.
      if (_items == null || _errors != null)
      {
         if (_errors != null)
         {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "indent_bottom");
            builder.OpenComponent<SummaryError>(10);
            builder.AddComponentParameter(11, "Errors", _errors);
            builder.CloseComponent();
            builder.CloseElement();
         }

         builder.OpenElement(12, "div");
         builder.AddAttribute(13, "class", "content_body align_center panel_light");
         builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _scanBarcode));
         builder.AddMarkupContent(15, "<i class=\"las la-qrcode la-10x\"></i>\r\n                    ");
         builder.AddMarkupContent(16, "<div class=\"content_body_small \">\r\n                        Для начала работы Вам необходимо отсканировать QR-code или ввести номер ЗБ.\r\n                    </div>");
         builder.CloseElement();

         // The timesheet warning appears only if the employee is missing from today's timesheet
         // and belongs to the checked role group.
         if (!StateManager.IsEmployeeInTimeSheetTable() && StateManager.IsEmployeeInGroup(Constants.EmployeeRolesToCheckTimeSheetTable))
         {
            builder.AddMarkupContent(17, "<div class=\"block_info_alt_error content_body indent align_center\">\r\n                        ВНИМАНИЕ! Вы сегодня не отмечены в табеле\r\n                    </div>");
         }

         builder.AddMarkupContent(18, "<div style=\"margin-bottom: 150px\"></div>\r\n                ");

         builder.OpenElement(19, "div");
         builder.AddAttribute(20, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
         builder.OpenElement(21, "div");
         builder.AddAttribute(22, "class", "content_body");
         builder.OpenElement(23, "div");
         builder.AddAttribute(24, "class", "row");

         builder.OpenElement(25, "div");
         builder.AddAttribute(26, "class", "col_8");
         builder.OpenElement(27, "div");
         builder.AddAttribute(28, "class", "form_control");
         builder.OpenElement(29, "input");
         builder.AddAttribute(30, "inputmode", "numeric");
         builder.AddAttribute(31, "type", "number");
         builder.AddAttribute(32, "placeholder", "Номер ЗБ");
         // The value is formatted with the invariant culture. The onchange binder writes the
         // entered text back to _zbCode, and SetUpdatesAttributeName tells the renderer that the
         // browser changes value itself.
         builder.AddAttribute(33, "value", BindConverter.FormatValue(_zbCode, CultureInfo.InvariantCulture));
         builder.AddAttribute(34, "onchange", EventCallback.Factory.CreateBinder(this, value => _zbCode = value, _zbCode, CultureInfo.InvariantCulture));
         builder.SetUpdatesAttributeName("value");
         builder.CloseElement();
         builder.CloseElement();
         builder.CloseElement();

         builder.AddMarkupContent(35, "\r\n                            ");

         builder.OpenElement(36, "div");
         builder.AddAttribute(37, "class", "col_2 align_center");
         builder.OpenElement(38, "div");
         builder.AddAttribute(39, "class", "form_control");
         builder.OpenElement(40, "button");
         builder.AddAttribute(41, "title", "Выполнить поиск");
         builder.AddAttribute(42, "class", "button");
         // The search uses whatever _zbCode holds at click time, as set by the input's onchange
         // binder.
         builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _searchByText));
         builder.AddMarkupContent(44, "<i aria-hidden=\"true\" class=\"las la-search\"></i>");
         builder.CloseElement();
         builder.CloseElement();
         builder.CloseElement();

         builder.AddMarkupContent(45, "\r\n                            ");

         builder.OpenElement(46, "div");
         builder.AddAttribute(47, "class", "col_2 align_center");
         builder.OpenElement(48, "div");
         builder.AddAttribute(49, "class", "form_control");
         builder.OpenElement(50, "button");
         builder.AddAttribute(51, "title", "Сканировать");
         builder.AddAttribute(52, "class", "button button_active");
         builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _scanBarcode));
         builder.AddMarkupContent(54, "<i aria-hidden=\"true\" class=\"las la-barcode\"></i>");
         builder.CloseElement();
         builder.CloseElement();
         builder.CloseElement();

         builder.CloseElement();
         builder.CloseElement();
         builder.CloseElement();
      }
      else
      {
         // The editor receives the loaded items, and both of its outcomes reset the page to the
         // form through _clearItems.
         builder.OpenComponent<PawnAddPzPhotos>(55);
         builder.AddComponentParameter(56, "Items", _items);
         builder.AddComponentParameter(57, "OnCancel", EventCallback.Factory.Create(this, _clearItems));
         builder.AddComponentParameter(58, "OnSaved", EventCallback.Factory.Create(this, _clearItems));
         builder.CloseComponent();
      }

      // This closes the container div opened at the start of the body, which both branches share.
      builder.CloseElement();
   }
}

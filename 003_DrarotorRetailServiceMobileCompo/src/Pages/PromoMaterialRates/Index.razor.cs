/*
 * Blazor page, built by hand as a render tree, that loads the promo material rating task for the
 * current employee and shop, lists its photo answers and lets the user save them. Initialization
 * and the header refresh button both call _reloadItems, which sets _item, the filtered list, the
 * rejected counters and the save flag; the render methods only read these fields. Photo item
 * components report back through callbacks. A saved photo recomputes the save flag, and hint,
 * image or details requests set _promoMaterialRateType and open the shared bottom form, whose body
 * _renderFormBody picks by that type. Saving sends the task id and then reloads without showing a
 * second loader.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Pages.PromoMaterialRates.Components;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.PromoMaterialRates;

public class Index() : ShellNavigationPageBase
{
	/// <summary>
	/// Every server call on this page goes through this client, wrapped in StateManager.ExecApi.
	/// </summary>
	[Inject]
	private PromoMaterialRateClient ApiClient { get; set; }

	protected override async Task OnInitializedAsync()
	{
		await base.OnInitializedAsync();

		// The first load shows the loader, because withLoader defaults to true.
		await _reloadItems();
	}

    /// <summary>
    /// Fetches the task for the current employee and shop, then rebuilds all derived state.
    /// withLoader is false when the caller, such as _onSave, already shows the loader, so the
    /// loader is not shown or hidden twice. On an error only _errors changes, and the previous
    /// _item stays on screen.
    /// </summary>
    private async Task _reloadItems(bool withLoader = true)
	{
		if (withLoader) NotifierService.ShowLoader();
		
		// Cleared before the call so that an error panel from an earlier attempt does not stay
		// after a successful reload.
		_errors = null;
	    
	    var tasksFilterResponse = await StateManager.ExecApi(() => ApiClient.GetItemAsync(
		    new()
		    {
			    EmployeeCode = StateManager.GetEmployeeCode(),
			    StoreConsCode = StateManager.GetShopCode()
		    }));
		
		// HandleResponse fills either item or _errors; success is detected below by _errors still
		// being null.
		PromoMaterialRateTask item = new();
		tasksFilterResponse.HandleResponse(ref item, ref _errors);

		if (_errors == null)
		{
			// Rendering once with no task takes the photo item components out of the tree, so they
			// are created anew from the new data instead of being reused with old state.
			_item = null;
			await InvokeAsync(StateHasChanged);
			PlatformDeviceService.ClearCache();
			_item = item;
			// Starts as the full answer list; _onOnlyRejectedClick narrows it later.
			_itemsFilter = _item.PhotoAnswers;
			// Counters are recomputed only when something was rejected, because the counts panel
			// in _renderBody shows only then.
			_hasRejected = item.PhotoAnswers != null && item.PhotoAnswers.Any(x => x.Status == PromoMaterialRatePhotoStatus.Rejected);
			if (_hasRejected)
			{
				_sucessCnt = _item.PhotoAnswers.Where(x => x.Status == PromoMaterialRatePhotoStatus.Approved).Count();
				// Any answer that is not Approved counts here, whatever its status. Example: 5
				// answers with 3 Approved and 2 Rejected give 3 and 2.
				_notSucessCnt = item.PhotoAnswers.Count - _sucessCnt;
			}
			// Sets the save flag for the new answers before the final render.
			_onPhotoSaved();
			await InvokeAsync(StateHasChanged);
		}
		
		if (withLoader) NotifierService.HideLoader();
	}

	/// <summary>
	/// Save stays disabled while any answer slot is null or has no PhotoId; if there is no answer
	/// list at all, saving is enabled. Photo items call this through OnSaved.
	/// </summary>
	private void _onPhotoSaved()
	{
		_isDisableSave = _item.PhotoAnswers != null && _item.PhotoAnswers.Any(p => p is null || p.PhotoId is null);
	}

	/// <summary>
	/// Example: for answers Approved, Rejected, Rejected with the box checked, the list becomes the
	/// two Rejected. When unchecked, !_onlyRejected is true for every answer, so the full list
	/// returns. A new list is built each time, and _item.PhotoAnswers is left unchanged.
	/// </summary>
	private void _onOnlyRejectedClick(bool checkedValue)
	{
		_onlyRejected = checkedValue;
		_itemsFilter = _item.PhotoAnswers.Where(it => it.Status == PromoMaterialRatePhotoStatus.Rejected || !_onlyRejected).ToList();
	}

	/// <summary>
	/// The command carries only the task id and the codes, not photo data. This method holds the
	/// loader for the whole save, including the reload, and hides it once at the end whether or not
	/// the call failed.
	/// </summary>
	private async Task _onSave()
	{
		NotifierService.ShowLoader();
		var response = await StateManager.ExecApi(() => ApiClient.SavePhotosAsync(
			new SavePhotosPromoMaterialRateCommand()
			{
				EmployeeCode = StateManager.GetEmployeeCode(),
				StoreConsCode = StateManager.GetShopCode(),
				TaskId = _item.Id
			}
		));

		response.HandleResponse(ref _errors);

		if (_errors == null)
		{
			await _reloadItems(false);
		}
		NotifierService.HideLoader();
	}

	/// <summary>
	/// Empty or null input is ignored, so the zoom viewer never opens blank. Used for both photo
	/// thumbnails and the planogram button.
	/// </summary>
	private void _onOpenImage(string imageBase64String)
	{
		if (!string.IsNullOrEmpty(imageBase64String))
		{
			_imageBase64String = imageBase64String;
			_promoMaterialRateType = PromoMaterialRateType.ImageWithZoom;
			OpenForm();
		}
	}

	/// <summary>
	/// Opens the details view for one answer, without a server call.
	/// </summary>
	private void _openDetails(PromoMaterialRatePhotoAnswer item)
	{
		_detailsItem = item;
		_promoMaterialRateType = PromoMaterialRateType.Details;
		OpenForm();
	}

	/// <summary>
	/// The hint form opens only if the call succeeded; on failure the form stays closed and the
	/// errors appear in the body panel.
	/// </summary>
	private async Task _getHint(int hintId)
	{
		NotifierService.ShowLoader();


		var response = await StateManager.ExecApi(() => ApiClient.GetHintAsync(
			new()
            {
	            EmployeeCode = StateManager.GetEmployeeCode(),
				StoreConsCode = StateManager.GetShopCode(),
				HintId = hintId
			}
		));

		response.HandleResponse(ref _currentHint, ref _errors);

		if (_errors == null)
		{
			_promoMaterialRateType = PromoMaterialRateType.Hint;

			OpenForm();
		}
		NotifierService.HideLoader();
	}

	/// <summary>
	/// Sequence numbers are fixed per source position so the renderer can diff between runs. The
	/// jumps from 5 to 16 to 23 and then to 113 match the ranges used inside the fragment methods,
	/// which keeps one ascending numbering across the page.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<HeaderPage>(0);
		builder.AddComponentParameter(1, "CanBack", CanGoBack);
		builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
		builder.AddComponentParameter(3, "Header1Caption", "Оценка рекламы");
		// Wrapped in a lambda so that the default withLoader of true applies.
		builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create(this, () => _reloadItems()));
		builder.AddAttribute(5, "TopHeader", new RenderFragment(_renderTopHeader));
		builder.AddAttribute(16, "Header2", new RenderFragment(_renderHeader2));
		builder.AddAttribute(23, "Body", new RenderFragment(_renderBody));
		builder.CloseComponent();
		builder.AddMarkupContent(113, "\r\n");
		builder.OpenComponent<BottomForm>(114);
		builder.AddComponentParameter(115, "OnClose", EventCallback.Factory.Create(this, CloseForm));
		builder.AddComponentParameter(116, "ShowDialog", ShowForm);
		builder.AddAttribute(117, "Body", new RenderFragment(_renderFormBody));
		builder.CloseComponent();
	}

	/// <summary>
	/// Once the task is Rated, shows the verdict in the success or error colour; otherwise shows
	/// the status text. Before the first load the inner div stays empty.
	/// </summary>
	private void _renderTopHeader(RenderTreeBuilder builder)
	{
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "align_center");
		builder.AddMarkupContent(8, "<div><small>Оценка рекламы</small></div>\r\n");
		builder.OpenElement(9, "div");
		if (_item != null)
		{
			if (_item.Status == PromoMaterialRateTaskStatus.Rated)
			{
				builder.OpenElement(10, "small");
				// Any value other than true picks the error class.
				builder.AddAttribute(11, "class", _item.IsApproved == true ? "text_success" : "text_error");
				builder.AddContent(12, _item.IsApprovedFormat);
				builder.CloseElement();
			}
			else
			{
				builder.OpenElement(13, "small");
				builder.AddAttribute(14, "class", "text_descrtiption");
				builder.AddContent(15, _item.StatusText);
				builder.CloseElement();
			}
		}
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Same Rated or unrated split as the top header, shown as a panel or a heading; nothing
	/// renders until a task is loaded.
	/// </summary>
	private void _renderHeader2(RenderTreeBuilder builder)
	{
		if (_item == null) return;

		if (_item.Status == PromoMaterialRateTaskStatus.Rated)
		{
			builder.OpenElement(17, "small");
			builder.AddAttribute(18, "class", "content_body_smallest " + (_item.IsApproved == true ? "panel_success" : "panel_error"));
			builder.AddContent(19, _item.IsApprovedFormat);
			builder.CloseElement();
			return;
		}

		builder.OpenElement(20, "h4");
		builder.AddAttribute(21, "class", "text_descrtiption");
		builder.AddContent(22, _item.StatusText);
		builder.CloseElement();
	}

	/// <summary>
	/// Errors come first, then the task when Id is above zero, or the empty-state message when Id
	/// is zero. While _item is null, before the first load and during the blank pass in
	/// _reloadItems, only the container div is emitted.
	/// </summary>
	private void _renderBody(RenderTreeBuilder builder)
	{
		builder.OpenElement(24, "div");
		builder.AddAttribute(25, "class", "container indent");

		if (_errors?.Count > 0)
		{
			builder.OpenElement(26, "div");
			builder.AddAttribute(27, "class", "panel_light");
			builder.OpenElement(28, "div");
			builder.AddAttribute(29, "class", "content_body");
			builder.OpenComponent<SummaryError>(30);
			builder.AddComponentParameter(31, "Errors", _errors);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}

		if (_item?.Id > 0)
		{
			builder.OpenElement(32, "div");
			// The margin keeps the last answers clear of the fixed action bar rendered below.
			builder.AddAttribute(33, "style", "margin-bottom: 70px");
			builder.OpenElement(34, "div");
			builder.AddAttribute(35, "class", "panel_light");

			// The counts and the filter checkbox appear only when at least one answer was
			// rejected.
			if (_hasRejected)
			{
				builder.OpenElement(36, "div");
				builder.AddAttribute(37, "class", "content_body align_center");
				builder.OpenElement(38, "div");
				builder.AddAttribute(39, "class", "row");

				builder.OpenElement(40, "div");
				builder.AddAttribute(41, "class", "col_6 align_left");
				builder.OpenElement(42, "div");
				builder.AddAttribute(43, "class", "text_overflow");
				builder.AddMarkupContent(44, "<small class=\"text_description\">Принято: </small>\r\n");
				builder.OpenElement(45, "small");
				builder.AddAttribute(46, "class", "text_smallest " + (_sucessCnt > 0 ? "text_success" : ""));
				builder.AddContent(47, _sucessCnt);
				builder.CloseElement();
				builder.CloseElement();
				builder.AddMarkupContent(48, "\r\n");
				builder.OpenElement(49, "div");
				builder.AddAttribute(50, "class", "text_overflow");
				builder.AddMarkupContent(51, "<small class=\"text_description\">Отклонено: </small>\r\n");
				builder.OpenElement(52, "small");
				builder.AddAttribute(53, "class", "text_smallest " + (_notSucessCnt > 0 ? "text_error" : ""));
				builder.AddContent(54, _notSucessCnt);
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
				builder.AddMarkupContent(55, "\r\n");

				builder.OpenElement(56, "div");
				builder.AddAttribute(57, "class", "col_6 align_right");
				builder.OpenElement(58, "div");
				builder.AddAttribute(59, "class", "form_control indent_half text_overflow");
				builder.OpenElement(60, "label");
				builder.OpenElement(61, "input");
				builder.AddAttribute(62, "type", "checkbox");
				builder.AddAttribute(63, "checked", _onlyRejected);
				// The checkbox value is cast to bool, and _onOnlyRejectedClick rebuilds the list.
				builder.AddAttribute(64, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, eventArgs => _onOnlyRejectedClick((bool)eventArgs.Value)));
				builder.CloseElement();
				builder.AddMarkupContent(65, "\r\n");
				builder.AddMarkupContent(66, "<span>Отклоненные</span>");
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();
			}

			builder.OpenElement(67, "div");
			builder.AddAttribute(68, "class", "content_body align_center");
			builder.OpenElement(69, "h4");
			builder.AddAttribute(70, "class", "text_descrtiption");
			builder.AddContent(71, _item.CreateDt.ToDateString());
			builder.CloseElement();
			builder.CloseElement();

			if (_item != null)
			{
				// Iterates the filtered list, so toggling the checkbox changes which photo
				// components exist; a null list renders no answers.
				foreach (var item in _itemsFilter ?? Array.Empty<PromoMaterialRatePhotoAnswer>())
				{
					builder.OpenComponent<PromoMaterialRatePhotoItem>(72);
					builder.AddComponentParameter(73, "TaskId", _item.Id);
					builder.AddComponentParameter(74, "Item", item);
					builder.AddComponentParameter(75, "OnSaved", EventCallback.Factory.Create(this, _onPhotoSaved));
					builder.AddComponentParameter(76, "OnOpenHint", EventCallback.Factory.Create<int>(this, _getHint));
					builder.AddComponentParameter(77, "OnOpenImageFull", EventCallback.Factory.Create<string>(this, image => _onOpenImage(image)));
					builder.CloseComponent();

					// The details link appears only for answers that already have a photo. The
					// number in brackets is the size of the answer's ticket collection, left out
					// when that collection is null or empty.
					if (item.PhotoId.HasValue)
					{
						builder.OpenElement(78, "div");
						builder.AddAttribute(79, "class", "content_body_small separate_bottom_light touch");
						builder.AddAttribute(80, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _openDetails(item)));
						builder.OpenElement(81, "div");
						builder.AddAttribute(82, "class", "align_right");
						builder.OpenElement(83, "small");
						builder.AddAttribute(84, "class", "color_disabled align_center");
						builder.AddMarkupContent(85, "Подробнее");
						builder.AddContent(86, item.JiraTickets?.Any() == true ? $"({item.JiraTickets.Count()})" : "");
						builder.CloseElement();
						builder.AddMarkupContent(87, "\r\n<i class=\"las la-angle-down color_disabled align_center\"></i>");
						builder.CloseElement();
						builder.CloseElement();
					}
				}
			}

			builder.CloseElement();
			builder.CloseElement();

			// Example: a StoreProcesses task with a planogram shows both buttons as two col_6
			// halves. Without a planogram, the save button takes col_12 and the planogram column
			// is hidden. A task in another status with no planogram gets no bar at all.
			var isNew = _item?.Status == PromoMaterialRateTaskStatus.StoreProcesses;
			var hasPlanogram = !string.IsNullOrEmpty(_item?.PhotoFileString);

			if (isNew || hasPlanogram)
			{
				builder.OpenElement(88, "div");
				builder.AddAttribute(89, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
				builder.OpenElement(90, "div");
				builder.AddAttribute(91, "class", "row content_body");

				builder.OpenElement(92, "div");
				builder.AddAttribute(93, "hidden", !isNew);
				builder.AddAttribute(94, "class", hasPlanogram ? "col_6" : "col_12");
				builder.OpenElement(95, "div");
				builder.AddAttribute(96, "class");
				builder.OpenElement(97, "button");
				builder.AddAttribute(98, "class", "button button_active form_control");
				builder.AddAttribute(99, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onSave));
				// Disabled until every answer has a photo, as computed by _onPhotoSaved.
				builder.AddAttribute(100, "disabled", _isDisableSave);
				builder.AddMarkupContent(101, "\r\n Сохранить\r\n ");
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
				builder.AddMarkupContent(102, "\r\n");

				builder.OpenElement(103, "div");
				builder.AddAttribute(104, "hidden", !hasPlanogram);
				builder.AddAttribute(105, "class", isNew ? "col_6" : "col_12");
				builder.OpenElement(106, "div");
				builder.AddAttribute(107, "class");
				builder.OpenElement(108, "button");
				builder.AddAttribute(109, "class", "button form_control");
				// Reads PhotoFileString at click time; _onOpenImage ignores it if empty.
				builder.AddAttribute(110, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _onOpenImage(_item?.PhotoFileString)));
				builder.AddMarkupContent(111, "\r\n Планограмма\r\n ");
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();
			}
		}
		else if (_item?.Id == 0)
		{
			// Id zero is the no-task case, shown instead of the answer list.
			builder.AddMarkupContent(112, "<div class=\"panel_light\"><div class=\"content_body\"><h4 class=\"align_center\"> Нет задач для фотографирования </h4></div></div>");
		}

		builder.CloseElement();
	}

	/// <summary>
	/// Picks the bottom form content from the last requested view; a type outside these three
	/// renders an empty form.
	/// </summary>
	private void _renderFormBody(RenderTreeBuilder builder)
	{
		if (_promoMaterialRateType == PromoMaterialRateType.ImageWithZoom)
		{
			builder.OpenComponent<ImageWithZoom>(118);
			builder.AddComponentParameter(119, "ImageBase64String", _imageBase64String);
			builder.CloseComponent();
			return;
		}

		if (_promoMaterialRateType == PromoMaterialRateType.Hint)
		{
			builder.OpenComponent<PromoMaterialRateHintItem>(120);
			builder.AddComponentParameter(121, "Hint", _currentHint);
			builder.CloseComponent();
			return;
		}

		if (_promoMaterialRateType == PromoMaterialRateType.Details)
		{
			builder.OpenComponent<PromoMaterialRateDetailsItem>(122);
			builder.AddComponentParameter(123, "Item", _detailsItem);
			builder.CloseComponent();
		}
	}

	/// <summary>
	/// Save starts disabled until the first load computes the flag.
	/// </summary>
	private bool _isDisableSave = true;
	private PromoMaterialRateHint _currentHint = new();
	/// <summary>
	/// Null means the last call succeeded; the body shows an error panel when this holds any entry.
	/// </summary>
	private Dictionary<string, List<string>> _errors;
	/// <summary>
	/// Null before the first load and during the blank render pass in _reloadItems.
	/// </summary>
	private PromoMaterialRateTask _item;
	/// <summary>
	/// The answers actually rendered: either all of _item.PhotoAnswers or only the rejected ones.
	/// </summary>
	private IReadOnlyList<PromoMaterialRatePhotoAnswer> _itemsFilter;
	private PromoMaterialRatePhotoAnswer _detailsItem;
	private string _imageBase64String;
	/// <summary>
	/// Selects the bottom form body; it is set just before each OpenForm call.
	/// </summary>
	private PromoMaterialRateType _promoMaterialRateType;
	/// <summary>
	/// The counters below change only on a reload that finds rejections, and they are displayed
	/// only while this is true.
	/// </summary>
	private bool _hasRejected;
	private int _sucessCnt;
	private int _notSucessCnt;
	/// <summary>
	/// Mirrors the checkbox state and is read by the filter in _onOnlyRejectedClick.
	/// </summary>
	private bool _onlyRejected;
}

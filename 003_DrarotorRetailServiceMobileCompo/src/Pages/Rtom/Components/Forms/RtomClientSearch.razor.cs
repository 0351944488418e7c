/*
 * Implements a client lookup form with two tabs: one searches by phone, the other lists recently
 * found clients. A phone typed in or picked from history goes to _tryToFindClient. It is checked
 * for format, normalized, resolved to a client id, and then used to fetch full client info. On
 * success, the client is moved to the front of a history list in platform storage, and
 * OnSelectedClient is raised. If the first lookup returns errors, the form offers registration
 * through OnRegisterClient. BuildRenderTree picks the search or history view from _isShowHistory
 * and shows loaders while _isSearchingClient is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Helpers;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Pages.Rtom.Classes;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using Drarotor.RetailService.Mobile.Domain.Rtom.Queries;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components.Forms
{
    public class RtomClientSearch : ComponentBase
    {
        /// <summary>
        /// Key under which format errors are stored in _errors, so FieldError can show them beside
        /// the input.
        /// </summary>
        const string PhoneNumberFieldName = "PhoneNumber";

        /// <summary>
        /// Storage key shared by _openSearchHistory (read) and _updateSearchHistory (read and
        /// write).
        /// </summary>
        const string ClientHistoryStorageKey = "ClientHistory";

        /// <summary>
        /// History cap; _updateSearchHistory keeps this many entries at most, counting the newly
        /// added one.
        /// </summary>
        const int MaxCountOfMobilePhonesInHistory = 10;

        /// <summary>
        /// Stays null until the first search attempt, which resets it to an empty dictionary; the
        /// summary block at the end of rendering checks for null.
        /// </summary>
        Dictionary<string, List<string>> _errors = null!;

        string _inputClientNumber = null!;
        
        /// <summary>
        /// Set from the outcome of the first API call and cleared on every keystroke, so the
        /// not-found message only shows for the last submitted number.
        /// </summary>
        bool _clientNotFound;
        
        bool _isShowHistory;

        /// <summary>
        /// Drives the loaders that replace the search button and the history list; reset in the
        /// finally block of _tryToFindClient even when an exception escapes.
        /// </summary>
        public bool _isSearchingClient { get; set; }

        [Inject]
        RtomClient ApiClient { get; set; } = null!;

        [Inject]
        IStateManager StateManager { get; set; } = null!;

        [Inject]
        private IPlatformStorageService PlatformStorage { get; set; } = null!;

        [Parameter]
        public string LeadId { get; set; }
        
        [Parameter]
        public EventCallback<RtomClientInfo> OnSelectedClient { get; set; } // Событие, которое срабатывает при выборе клиента

        [Parameter]
        public EventCallback<string> OnRegisterClient { get; set; } // Событие для регистрации нового клиента

        [Parameter]
        public EventCallback OnClose { get; set; }

        /// <summary>
        /// Null until the history tab is first opened; rendering reads it with a null-conditional
        /// check, so a null list shows the empty-history text.
        /// </summary>
        List<RtomClientSearchHistoryItem> _clientSearchHistory = null!;


        /// <summary>
        /// Парсинг номера телефона
        /// </summary>
        private async Task _tryToFindClient()
        {
            // Errors and the not-found flag are reset on every attempt, including empty input, so
            // stale messages disappear before validation.
            try
            {
                _errors = [];
                _clientNotFound = false;

                if (string.IsNullOrEmpty(_inputClientNumber))
                {
                    return;
                }

                // Invalid numbers stop here with a field error under PhoneNumberFieldName; no API
                // call is made and _isSearchingClient is never set.
                if (!PhoneNumberHelper.IsValidMobilePhone(_inputClientNumber))
                {
                    _errors[PhoneNumberFieldName] = ["Введенный номер телефона имеет неверный формат!"];
                    return;
                }

                string formattedPhoneNumber = _inputClientNumber.GetNormalizePhone();

                _isSearchingClient = true;

                // Local errors for the first call are kept apart from _errors, so a failed lookup
                // feeds only _clientNotFound and does not reach the summary.
                Dictionary<string, List<string>> errors = [];

                RtomClientId rtomClient = new();

                (await StateManager.ExecApi(() => ApiClient.GetClientAsync(new RtomSearchClientQuery
                {
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    StoreConsCode = StateManager.GetShopCode(),
                    SearchString = formattedPhoneNumber

                }))).HandleResponse(ref rtomClient, ref errors);

                // The code treats a null errors dictionary after HandleResponse as success; only
                // then is the second request made with the returned id and phone.
                if (errors is null)
                {
                    RtomClientInfo clientInfo = new();

                    (await StateManager.ExecApi(() => ApiClient.GetClientInfoAsync(new RtomGetClientInfoQuery
                    {
                        EmployeeCode = StateManager.GetEmployeeCode(),
                        StoreConsCode = StateManager.GetShopCode(),
                        ClientId = rtomClient.ClientId,
                        ClientPhone = rtomClient.ClientPhone,
                        LeadId = LeadId

                    }))).HandleResponse(ref clientInfo, ref _errors);

                    // Errors from the info call go into _errors and are shown by SummaryError; the
                    // client is selected only when that dictionary ends up null.
                    if (_errors is null)
                    {
                        await _setClient(clientInfo);
                    }
                }
                // Any non-null errors from the first call, whatever they contain, mark the client
                // as not found and bring up the registration button.
                _clientNotFound = errors is not null;
            }
            finally
            {
                _isSearchingClient = false;
            }
        }

        /// <summary>
        /// Обработчик события выбора клиента
        /// </summary>
        /// <param name="clientInfo">Выбранный клиент</param>
        private async Task _setClient(RtomClientInfo clientInfo)
        {
            // History is written before the parent is notified, so it is stored even if the
            // callback replaces this component.
            await _updateSearchHistory(clientInfo);

            await OnSelectedClient.InvokeAsync(clientInfo);
        }

        /// <summary>
        /// Установить отображение истории
        /// </summary>
        /// <param name="value">Показывать ли историю</param>
        private async void _setShowHistory(bool value)
        {
            // Repeated clicks on the already active tab do nothing, which avoids reloading
            // storage.
            if (_isShowHistory != value)
            {
                _isShowHistory = value;

                // Renders once right away so the tab switch shows before the storage read
                // completes, then renders again once the list is loaded.
                await InvokeAsync(StateHasChanged);

                if (_isShowHistory)
                {
                    await _openSearchHistory();
                    await InvokeAsync(StateHasChanged);
                }
            }
        }
        
        
        /// <summary>
        /// Загрузить историю поиска клиентов
        /// </summary>
        private async Task _openSearchHistory()
        {
            // Reloaded on each switch to the history tab, so entries saved by earlier searches in
            // this session appear.
            _clientSearchHistory = await PlatformStorage.GetItem<List<RtomClientSearchHistoryItem>>(ClientHistoryStorageKey);
        }

        /// <summary>
        /// Обновить историю
        /// </summary>
        /// <param name="clientInfo">Найденный клиент</param>
        private async Task _updateSearchHistory(RtomClientInfo clientInfo)
        {
            // One slot is left for the new entry, which is inserted after trimming.
            const int maxCnt = MaxCountOfMobilePhonesInHistory - 1;

            var resultArray = await PlatformStorage
                .GetItem<List<RtomClientSearchHistoryItem>>(ClientHistoryStorageKey);

            RtomClientSearchHistoryItem newClientHistoryItem = new RtomClientSearchHistoryItem
            {
                FullName = $"{clientInfo.LastName} {clientInfo.FirstName} {clientInfo.MiddleName}".Trim(),
                MobilePhone = clientInfo.MobilePhone
            };
            
            // Any earlier entry with the same phone is dropped and the rest are cut to nine, then
            // the new entry goes first. With ten stored entries and a new phone, the oldest is
            // lost and ten remain. Reselecting a stored phone moves it to the top without
            // duplicating it.
            if (resultArray is not null)
            {
                resultArray = resultArray
                    .Where(x => x.MobilePhone != newClientHistoryItem.MobilePhone)
                    .Take(maxCnt)
                    .ToList();

                resultArray.Insert(0, newClientHistoryItem);
            }
            else
            {
                // No stored list yet, so the history starts with this single entry.
                resultArray = [newClientHistoryItem];
            }
            
            await PlatformStorage.SetItem(ClientHistoryStorageKey, resultArray);
        }
        
        /// <summary>
        /// Обработчик нажатия на телефон в истории
        /// </summary>
        /// <param name="phone">Телефон клиента</param>
        private async Task _clientSearchHistoryItemClicked(string phone)
        {
            // The history tab stays active during this search, so the large loader shows there; a
            // not-found result is only visible after switching back to the search tab.
            _inputClientNumber = phone;
            await _tryToFindClient();
        }

        /// <summary>
        /// Sequence numbers are fixed per source position, as Blazor's diffing expects. The loop
        /// body reuses 61–72 for each history item, and both branches of each conditional use
        /// distinct numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row");
            builder.AddMarkupContent(3, "<div class=\"col_2\"></div>\r\n        ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col_8");
            // The first tab (search) starts selected, which matches the initial false value of
            // _isShowHistory; each tab's OnClick only toggles history visibility.
            builder.OpenComponent<Shared.Components.Tabs>(6);
            builder.AddComponentParameter(7, "UseCheckIcons", true);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(tabsBuilder =>
            {
                tabsBuilder.OpenComponent<TabItem>(9);
                tabsBuilder.AddComponentParameter(10, "Class", "rtom_search");
                tabsBuilder.AddComponentParameter(11, "Id", "sales");
                tabsBuilder.AddComponentParameter(12, "OnClick",
                    EventCallback.Factory.Create<string>(this, () => _setShowHistory(false)));
                tabsBuilder.AddComponentParameter(13, "Selected", true);
                tabsBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(15, " Поиск ");
                }));
                tabsBuilder.CloseComponent();
                tabsBuilder.AddMarkupContent(16, "\r\n                ");
                tabsBuilder.OpenComponent<TabItem>(17);
                tabsBuilder.AddComponentParameter(18, "Class", "rtom_history");
                tabsBuilder.AddComponentParameter(19, "Id", "bonuses");
                tabsBuilder.AddComponentParameter(20, "OnClick",
                    EventCallback.Factory.Create<string>(this, () => _setShowHistory(true)));
                tabsBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(22, " История ");
                }));
                tabsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(23, "\r\n\r\n        <div class=\"col_2\"></div>");
            builder.CloseElement();

            // The search view has the input, the search button or loader, field errors and, after
            // a failed lookup, a registration button; the else branch shows history.
            if (!_isShowHistory)
            {
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "align_center indent");
                builder.AddMarkupContent(26, "<div class=\"input_header align_left text_description\">Номер телефона или код клиента</div>\r\n            ");
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "content_row indent_half");

                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "content_row_body align_left");
                builder.OpenElement(31, "input");
                builder.AddAttribute(32, "inputmode", "numeric");
                builder.AddAttribute(33, "type", "number");
                // Typing only clears the not-found message; the search runs on change, when the
                // value is committed, not on each keystroke.
                builder.AddAttribute(34, "oninput",
                    EventCallback.Factory.Create<ChangeEventArgs>(this, () => { _clientNotFound = false; }));
                builder.AddAttribute(35, "onchange",
                    EventCallback.Factory.Create<ChangeEventArgs>(this, async (ChangeEventArgs args) =>
                    {
                        // The raw input text is stored unnormalized; normalization happens inside
                        // _tryToFindClient after validation.
                        _inputClientNumber = args.Value.ToString();
                        await _tryToFindClient();
                    }));
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(36, "\r\n                ");

                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "content_row_item indent_left");
                // The button is replaced by a loader while a search runs, so it cannot start a
                // second concurrent search.
                if (_isSearchingClient)
                {
                    builder.AddMarkupContent(39, "<img class=\"align_center\" src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt>");
                }
                else
                {
                    builder.OpenElement(40, "button");
                    builder.AddAttribute(41, "class", "button button_active");
                    // The click reuses the value captured by the last change event rather than
                    // reading the input again.
                    builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _tryToFindClient));
                    builder.AddMarkupContent(43, "<i aria-hidden=\"true\" class=\"las la-search\"></i>");
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(44, "\r\n            ");

                builder.OpenElement(45, "div");
                builder.AddAttribute(46, "class", "align_left");
                // Shows only the errors stored under PhoneNumberFieldName, which in this component
                // means the format check.
                builder.OpenComponent<FieldError>(47);
                builder.AddComponentParameter(48, "Errors", _errors);
                builder.AddComponentParameter(49, "FieldName", PhoneNumberFieldName);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                if (_clientNotFound)
                {
                    builder.AddMarkupContent(50, "<h5 class=\"content_body align_center text_error\">Клиент не найден!</h5>\r\n            ");
                    builder.OpenElement(51, "button");
                    builder.AddAttribute(52, "class", "button_active form_control");
                    // Passes the number exactly as typed, not the normalized form used for the
                    // search.
                    builder.AddAttribute(53, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRegisterClient.InvokeAsync(_inputClientNumber)));
                    builder.AddAttribute(54, "disabled", _isSearchingClient);
                    builder.AddMarkupContent(55, "\r\n                Регистрация нового клиента\r\n            ");
                    builder.CloseElement();
                }
            }
            else
            {
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "align_center indent_half");
                // During a search started from a history item, a large loader replaces the whole
                // list.
                if (_isSearchingClient)
                {
                    builder.AddMarkupContent(58, "<div class=\"content_body align_center\"><img width=\"100\" height=\"100\" src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_dark.svg\" alt></div>");
                }
                else if (_clientSearchHistory?.Count > 0)
                {
                    builder.OpenElement(59, "div");
                    builder.AddAttribute(60, "class", "content_body_small");
                    foreach (var item in _clientSearchHistory)
                    {
                        builder.OpenElement(61, "div");
                        builder.AddAttribute(62, "class", "align_left touch separate_bottom_light content_body_full_half justify_content_between");
                        // Each handler captures its own item, so a click searches that entry's
                        // phone.
                        builder.AddAttribute(63, "onclick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, async () => await _clientSearchHistoryItemClicked(item.MobilePhone)));

                        builder.OpenElement(64, "div");
                        builder.AddAttribute(65, "class", "text_overflow");
                        builder.AddContent(66, item.FullName?.GetShortNameOfPerson());
                        builder.CloseElement();
                        builder.AddMarkupContent(67, "\r\n                                ");

                        builder.OpenElement(68, "div");
                        builder.AddAttribute(69, "class", "ml_5");
                        builder.OpenElement(70, "strong");
                        // The literal prefix is written before the normalized phone for display
                        // only; the stored phone stays unchanged.
                        builder.AddContent(71, "+7");
                        builder.AddContent(72, item.MobilePhone?.GetNormalizePhone());
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(73, "<div class=\"content_body align_center\"><small class=\"content_body\"> История пуста </small></div>");
                }
                builder.CloseElement();
            }

            // Shown under either tab. After a failed format check it contains the same message as
            // the field error, so that message appears in both places.
            if (_errors != null && _errors.Any())
            {
                builder.OpenElement(74, "div");
                builder.AddAttribute(75, "class", "content_body");
                builder.OpenComponent<SummaryError>(76);
                builder.AddComponentParameter(77, "Errors", _errors);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}

/*
 * Provides a Blazor form that registers a new retail client or edits an existing one, with the
 * markup built by hand in BuildRenderTree. OnInitialized fills an RtomClientBaseCommand and an
 * RtomNotificationsClientCommand, either from the create parameters or from ClientInfo, and every
 * input writes straight back into those two objects. A phone number that has changed must be
 * confirmed with a one-time code: _resendCode asks the API for a code, _submitCode checks it, and
 * a background loop ticking once a second counts down until a resend is allowed. _onChanged
 * recomputes the derived flags after most edits, and the final button passes both commands to the
 * parent through OnSubmit rather than saving anything here.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Pages.Rtom.Classes;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using Drarotor.RetailService.Mobile.Domain.Rtom.Commands;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using System.Globalization;
using Drarotor.RetailService.Common.Domain;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Common.Domain.Extensions;
using System.Threading.Tasks;
using Drarotor.RetailService.Common.Domain.Helpers;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components.Forms;

/// <summary>
/// Implements IDisposable so that Dispose can stop the countdown loop started by _startTimer when
/// the component is removed.
/// </summary>
public class RtomClientCreateEditItem : ComponentBase, IDisposable
{
    #region Properties

    [Inject]
    private RtomClient ApiClient { get; set; }

    [Inject]
    private IStateManager StateManager { get; set; }

    /// <summary>
    /// Read only in edit mode (IsCreate false), where OnInitialized copies its fields into the
    /// commands without a null check; in create mode it is not read there.
    /// </summary>
    [Parameter]
    public RtomClientInfo? ClientInfo { get; set; }

    /// <summary>
    /// In create mode this becomes the initial phone. The header shows it whenever it is non-null
    /// and otherwise falls back to ClientInfo's phone.
    /// </summary>
    [Parameter]
    public string? ClientNumber { get; set; }

    [Parameter]
    public bool IsCreate { get; set; }

    [Parameter]
    public EventCallback OnCancel { get; set; }

    /// <summary>
    /// Receives both commands wrapped in one RtomClientSetupCommand; the parent decides what to do
    /// with them.
    /// </summary>
    [Parameter]
    public EventCallback<RtomClientSetupCommand> OnSubmit { get; set; }

    /// <summary>
    /// Keyed by field name and passed to every FieldError. _resendCode and _submitCode also assign
    /// API errors to it.
    /// </summary>
    [Parameter]
    public Dictionary<string, List<string>> Errors { get; set; }

    #endregion Properties

    #region  Private Fields

    /// <summary>
    /// Starts true so the submit button stays disabled until _onChanged in OnInitialized has
    /// evaluated the required fields.
    /// </summary>
    private bool _isCreateClientDisable = true;

    /// <summary>
    /// Deadline for the resend countdown, set by _resetTime to the current time plus
    /// _codeActivePeriod.
    /// </summary>
    private DateTime _maxPeriodActive = new DateTime();

    /// <summary>
    /// The countdown loop and its cancellation source. Both are null while no countdown runs, and
    /// _stopTimer treats a non-null _timer as the sign that there is something to cancel.
    /// </summary>
    private Task? _timer;
    private CancellationTokenSource? _tokenSource;

    private readonly TimeSpan _codeActivePeriod = TimeSpan.FromMinutes(1);

    /// <summary>
    /// The code the user typed. _onChangedCode accepts it only at exactly _codeLenght characters,
    /// so null, 3 or 5 characters keep the confirm button disabled.
    /// </summary>
    private string? _code;

    /// <summary>
    /// Handed by ref to HandleResponse in _resendCode; _submitCode reads its Guid to identify the
    /// request being confirmed.
    /// </summary>
    private MobileIdAuthorizeCode? _mobileIdAuthorizeCode;

    private bool _isInvalidPhone = true;

    private bool _isInvalidCode = true;

    private int _codeLenght = 4;

    /// <summary>
    /// The phone the last code was sent to, or the stored phone in edit mode. _onChanged compares
    /// the current phone with it to decide whether the confirmation still holds.
    /// </summary>
    private string? _phoneNumberOld;

    /// <summary>
    /// Remaining countdown time and whether it has run out, both written by _checkCodeTimer.
    /// _isResendCode swaps the countdown text for a resend link.
    /// </summary>
    TimeSpan _codeTimer = new TimeSpan();
    bool _isResendCode = false;

    /// <summary>
    /// _isCodeSend shows the code input instead of the send button. _isCodeSuccess marks the
    /// current phone as confirmed, hides the whole code block and is required before submit is
    /// enabled.
    /// </summary>
    bool _isCodeSend = false;
    bool _isCodeSuccess = false;

    /// <summary>
    /// The defaults select 1 January of the newest selectable year, so _setDate produces a birth
    /// date before the user touches the dropdowns.
    /// </summary>
    private int? _birthDay { get; set; } = 1;
    private int? _birthMonth { get; set; } = _months.First().Key;
    private int? _birthYear { get; set; } = _maxYear;

    /// <summary>
    /// Selectable birth years run from 100 years to 10 years before the current year; for a current
    /// year Y that is Y-100 through Y-10, 91 values.
    /// </summary>
    private static readonly int _minYear = DateTime.Now.Year - 100;
    private static readonly int _maxYear = DateTime.Now.Year - 10;

    /// <summary>
    /// Listed newest first, so the default _maxYear is the first option.
    /// </summary>
    private static int[] _years = Enumerable.Range(_minYear, _maxYear - _minYear + 1).Reverse().ToArray();
    /// <summary>
    /// Month names keyed 1 to 12 in calendar order; the keys are the month numbers passed to
    /// DateTime.
    /// </summary>
    private static Dictionary<int, string> _months { get; set; } = new Dictionary<int, string>
    {
        { 1, "Январь" },
        { 2, "Февраль" },
        { 3, "Март" },
        { 4, "Апрель" },
        { 5, "Май" },
        { 6, "Июнь" },
        { 7, "Июль" },
        { 8, "Август" },
        { 9, "Сентябрь" },
        { 10, "Октябрь" },
        { 11, "Ноябрь" },
        { 12, "Декабрь" }
    };

    /// <summary>
    /// Every input edits these two objects in place. OnInitialized replaces them, and _onSubmit
    /// hands them to the parent.
    /// </summary>
    private RtomClientBaseCommand _command = new();
    private RtomNotificationsClientCommand _notificationsCommand = new();

    #endregion Private Fields

    #region BaseComponent

    /// <summary>
    /// Wraps DateTime.DaysInMonth, which accounts for leap years: year 2000, month 2 gives 29,
    /// while 2001 gives 28. It throws for months outside 1 to 12.
    /// </summary>
    public static int _daysInMonth(int year, int month)
    {
        return DateTime.DaysInMonth(year, month);
    }

    protected override void OnInitialized()
    {
        _command = new RtomClientBaseCommand();
        _notificationsCommand = new RtomNotificationsClientCommand();

        // Create mode starts with the passed number, male gender and the shop's city, and leaves
        // the phone unconfirmed.
        if (IsCreate)
        {
            _command.MobilePhone = ClientNumber;
            _command.Gender = GenderType.Male;
            _command.CityName = StateManager.GetShopCity();
        }
        else
        {
            _command.LastName = ClientInfo.LastName;
            _command.FirstName = ClientInfo.FirstName;
            _command.MiddleName = ClientInfo.MiddleName;
            // DateTime.Parse uses the current culture and throws if ClientInfo.BirthDate is null
            // or cannot be parsed.
            _command.BirthDate = DateTime.Parse(ClientInfo.BirthDate);
            _command.Gender = ClientInfo.GenderType;
            _command.CityName = ClientInfo.CityName;
            _command.Email = ClientInfo.Email;
            _command.MobilePhone = ClientInfo.MobilePhone;
            _notificationsCommand.SmsNotificationsEnabled = ClientInfo.SmsNotificationsEnabled;
            _notificationsCommand.EmailNotificationsEnabled = ClientInfo.EmailNotificationsEnabled;

            // The stored phone counts as already confirmed, so editing other fields needs no code
            // unless the phone itself changes.
            _phoneNumberOld = ClientInfo.MobilePhone;
            _isCodeSuccess = true;
            // Seeds the three dropdown values from the parsed date so they display it, and so
            // _setDate rebuilds the same date.
            if (_command.BirthDate.HasValue)
            {
                _birthYear = _command.BirthDate.Value.Year;
                _birthMonth = _command.BirthDate.Value.Month;
                _birthDay = _command.BirthDate.Value.Day;
            }
        }

        // Evaluates the flags once before the first render. In edit mode the phone equals
        // _phoneNumberOld, so the confirmation survives; in create mode _setDate also writes the
        // default birth date into the command.
        _onChanged();

        base.OnInitialized();
    }

    #endregion BaseComponent

    #region Methods

    /// <summary>
    /// Runs on keyup of the code input, after the oninput binder has already stored the text in
    /// _code.
    /// </summary>
    private void _onChangedCode()
    {
        _isInvalidCode = _code?.Length != _codeLenght;
    }

    /// <summary>
    /// Only wraps the two commands; any saving is left to the parent's OnSubmit handler.
    /// </summary>
    private async Task _onSubmit()
    {
        await OnSubmit.InvokeAsync(new RtomClientSetupCommand { BaseCommand = _command, NotificationsCommand = _notificationsCommand });
    }

    /// <summary>
    /// Leaves BirthDate untouched if year, month or day is null. Otherwise the day is first clamped
    /// to the month's length so that new DateTime does not throw. For example, day 31 with month 4
    /// becomes 30, and the day dropdown then shows 30 as well.
    /// </summary>
    private void _setDate()
    {
        if (_birthYear.HasValue)
        {
            if (_birthMonth.HasValue)
            {
                if (_birthDay.HasValue)
                {
                    var daysInMonth = _daysInMonth(_birthYear.Value, _birthMonth.Value);
                    if (_birthDay.Value > daysInMonth)
                        _birthDay = daysInMonth;

                    var date = new DateTime(_birthYear.Value, _birthMonth.Value, _birthDay.Value);
                    _command.BirthDate = date;
                }
            }
        }
    }

    /// <summary>
    /// Validity comes from the IsValidMobilePhone extension; the result only drives the disabled
    /// state of the send-code button.
    /// </summary>
    private void _onChangePhone()
    {
        _isInvalidPhone = !_command.MobilePhone.IsValidMobilePhone();
    }

    /// <summary>
    /// Runs on keyup of every text input, on each date dropdown change, in OnInitialized and after
    /// a code is confirmed.
    /// </summary>
    private void _onChanged()
    {
        _setDate();

        // Any difference from the phone the last code went to clears both code states, so changing
        // the number after confirmation brings back the send button. Typing the old number back
        // does not restore the confirmation; a new code is needed.
        if (_phoneNumberOld != _command.MobilePhone)
        {
            _isCodeSend = false;
            _isCodeSuccess = false;
        }
        _onChangePhone();

        // Submit requires a first name, a gender, a city and a confirmed phone. Middle name, last
        // name, email and birth date are not checked here.
        _isCreateClientDisable = (string.IsNullOrEmpty(_command?.FirstName) ||
                                  _command?.Gender == null ||
                                                        string.IsNullOrEmpty(_command?.CityName) ||
                                                        !_isCodeSuccess) ;
    }

    /// <summary>
    /// Only updates the command; the re-render after the click highlights the new choice.
    /// </summary>
    private void _setGender(GenderType gender)
    {
        _command.Gender = gender;
    }

    /// <summary>
    /// Requests a code for the current phone, identifying the employee and shop through
    /// StateManager.
    /// </summary>
    private async Task _resendCode()
    {
        var response = await StateManager.ExecApi(async () =>
            await ApiClient.AuthorizeCodeAsync(new MobileIdAuthorizeCodeCommand
            { EmployeeCode = StateManager.GetEmployeeCode(), StoreConsCode = StateManager.GetShopCode(), Phone = _command.MobilePhone }));

        var errors = new Dictionary<string, List<string>>();

        // The first callback remembers which phone the code went to, restarts the one-minute
        // countdown and switches to the code input. The second callback copies the collected
        // errors into Errors for the FieldError components.
        response.HandleResponse(ref _mobileIdAuthorizeCode, ref errors,
        () =>
        {
            // Recording the phone here stops the next _onChanged call from clearing _isCodeSend
            // just after the code was sent.
            _phoneNumberOld = _command.MobilePhone;
            _resetTime();
            _isCodeSend = true;
        },
        () =>
        {
            Errors = errors;
        });
    }

    /// <summary>
    /// Reached only from the confirm button, which is rendered only after _resendCode's first
    /// callback has set _isCodeSend.
    /// </summary>
    private async Task _submitCode()
    {
        var response = await StateManager.ExecApi(async () =>
            await ApiClient.CheckAuthorizeAsync(new MobileIdCheckAuthorizeCommand
            { EmployeeCode = StateManager.GetEmployeeCode(), StoreConsCode = StateManager.GetShopCode(), Guid = _mobileIdAuthorizeCode.Guid, Code = _code }));

        var errors = new Dictionary<string, List<string>>();

        response.HandleResponse(ref errors,
        () =>
        {
            // Re-running _onChanged lets the submit button become enabled now that the phone is
            // confirmed.
            _isCodeSuccess = true;
            _onChanged();
        },
        () =>
        {
            Errors = errors;
        });
    }

    #endregion Methods

    #region Render

    /// <summary>
    /// Sequence numbers are fixed literals, one per source position, so the renderer can match
    /// frames across renders. The helper methods wrap their output in regions that restart
    /// numbering at 0.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body_small");
        builder.AddAttribute(2, "style", "margin-bottom: 80px; margin-top: 50px;");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "bottom_form_fixed_header align_center");
        builder.OpenElement(5, "h6");
        builder.AddContent(6, IsCreate ? "Регистрация клиента" : "Редактирование клиента");
        builder.CloseElement();
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "text_description");
        builder.OpenElement(9, "small");
        // Shows the normalized passed number behind a fixed prefix, or the stored phone behind a
        // plus sign when no number was passed.
        builder.AddContent(10, ClientNumber == null ? "+" + ClientInfo?.MobilePhone : "+7" + ClientNumber.GetNormalizePhone());
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "form_control");
        builder.OpenElement(13, "span");
        builder.AddAttribute(14, "class", "input_header " + (_isCodeSuccess ? "" : "required"));
        builder.AddContent(15, "Телефон ");
        if (_isCodeSuccess)
        {
            builder.AddMarkupContent(16, "<small class=\"text_success text_overflow\"> (подтверждён)</small>");
        }
        builder.CloseElement();
        builder.OpenElement(17, "input");
        builder.AddAttribute(18, "inputmode", "numeric");
        builder.AddAttribute(19, "type", "number");
        builder.AddAttribute(20, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, _onChanged));
        builder.AddAttribute(21, "value", BindConverter.FormatValue(_command.MobilePhone, CultureInfo.InvariantCulture));
        // The binder stores the phone on every input event, and the keyup handler then runs
        // _onChanged with the new value. The invariant culture keeps the value free of
        // culture-specific formatting.
        builder.AddAttribute(22, "oninput", EventCallback.Factory.CreateBinder(this, (string? value) => _command.MobilePhone = value, _command.MobilePhone, CultureInfo.InvariantCulture));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        _renderFieldError(builder, 23, "MobilePhone");
        builder.CloseElement();

        // Once the phone is confirmed the code block is hidden. Otherwise it shows either the send
        // button or the code input, the confirm button and the countdown or resend link.
        if (!_isCodeSuccess)
        {
            if (!_isCodeSend)
            {
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "indent_half");
                builder.OpenElement(26, "button");
                // Stays disabled until _onChangePhone accepts the number.
                builder.AddAttribute(27, "disabled", _isInvalidPhone);
                builder.AddAttribute(28, "class", "form_control");
                builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _resendCode));
                builder.AddContent(30, "Отправить код");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "form_control indent_half");
                builder.AddMarkupContent(33, "<span class=\"input_header\">Проверочный код</span>");
                builder.OpenElement(34, "input");
                builder.AddAttribute(35, "type", "text");
                builder.AddAttribute(36, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, _onChangedCode));
                builder.AddAttribute(37, "value", BindConverter.FormatValue(_code));
                builder.AddAttribute(38, "oninput", EventCallback.Factory.CreateBinder(this, (string? value) => _code = value, _code));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "indent_half");
                builder.OpenElement(41, "button");
                builder.AddAttribute(42, "disabled", _isInvalidCode);
                builder.AddAttribute(43, "class", "form_control");
                builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _submitCode));
                builder.AddContent(45, "Подтвердить");
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "indent_half align_center");
                // The resend link appears only after the countdown has dropped below zero.
                if (_isResendCode)
                {
                    builder.OpenElement(48, "span");
                    builder.AddAttribute(49, "class", "button button_small button_link");
                    builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _resendCode));
                    builder.AddContent(51, "Отправить код повторно");
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(52, "span");
                    builder.AddAttribute(53, "class", "text_description");
                    builder.AddContent(54, "Отправить ещё раз через: ");
                    // Formats the remaining time as minutes and seconds through a DateTime built
                    // from its ticks; for example, 45 seconds left shows 00:45. This branch
                    // renders only while _isResendCode is false, which _checkCodeTimer sets only
                    // for non-negative remainders.
                    builder.AddContent(55, new DateTime(_codeTimer.Ticks).ToString("mm:ss"));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        }

        _renderTextField(builder, 56, "Имя", true, _command.FirstName, value => _command.FirstName = value, "FirstName");
        _renderTextField(builder, 57, "Отчество", false, _command.MiddleName, value => _command.MiddleName = value, "MiddleName");
        _renderTextField(builder, 58, "Фамилия", false, _command.LastName, value => _command.LastName = value, "LastName");

        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "form_control indent_half");
        builder.AddMarkupContent(61, "<span class=\"input_header required\">Пол </span>");
        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", "row");
        // Each panel's click lambda captures its own loop item, so clicking a panel sets that
        // panel's gender.
        foreach (var item in Constants.GenderTypes)
        {
            var isSelected = item.Key == _command.Gender;
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "col_6");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "align_center " + (isSelected ? "panel_success" : "panel_light_alt") + " form_control");
            builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _setGender(item.Key)));
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "content_body_small text_overflow");
            if (isSelected)
            {
                builder.AddMarkupContent(71, "<i class=\"las la-check la-lg\"></i>");
            }
            builder.OpenElement(72, "small");
            builder.AddAttribute(73, "class", "align_left");
            builder.AddContent(74, item.Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(75, "div");
        builder.AddAttribute(76, "class", "form_control indent");
        builder.AddMarkupContent(77, "<span class=\"input_header required\">Дата рождения</span>");
        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", "row");

        builder.OpenElement(80, "div");
        builder.AddAttribute(81, "class", "col_4");
        builder.OpenElement(82, "select");
        builder.AddAttribute(83, "class", "custom-select");
        // The day list depends on year and month, so it is disabled and empty while either of them
        // is null.
        builder.AddAttribute(84, "disabled", !_birthYear.HasValue || !_birthMonth.HasValue);
        builder.AddAttribute(85, "value", BindConverter.FormatValue(_birthDay));
        // Each dropdown change stores the parsed value and runs _onChanged, whose _setDate
        // rebuilds BirthDate and may clamp the day.
        builder.AddAttribute(86, "onchange", EventCallback.Factory.CreateBinder(this, (int? value) => { _birthDay = value; _onChanged(); }, _birthDay));
        builder.SetUpdatesAttributeName("value");
        if (_birthYear.HasValue && _birthMonth.HasValue)
        {
            // The option count follows the selected month; for example, February of a leap year
            // gives 29 options.
            foreach (var day in Enumerable.Range(1, _daysInMonth(_birthYear.Value, _birthMonth.Value)))
            {
                builder.OpenElement(87, "option");
                builder.AddAttribute(88, "value", day);
                builder.AddContent(89, day);
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(90, "div");
        builder.AddAttribute(91, "class", "col_4");
        builder.OpenElement(92, "select");
        builder.AddAttribute(93, "class", "custom-select");
        builder.AddAttribute(94, "value", BindConverter.FormatValue(_birthMonth));
        builder.AddAttribute(95, "onchange", EventCallback.Factory.CreateBinder(this, (int? value) => { _birthMonth = value; _onChanged(); }, _birthMonth));
        builder.SetUpdatesAttributeName("value");
        foreach (var month in _months)
        {
            builder.OpenElement(96, "option");
            builder.AddAttribute(97, "value", month.Key);
            builder.AddContent(98, month.Value);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(99, "div");
        builder.AddAttribute(100, "class", "col_4");
        builder.OpenElement(101, "select");
        builder.AddAttribute(102, "class", "custom-select");
        builder.AddAttribute(103, "value", BindConverter.FormatValue(_birthYear));
        builder.AddAttribute(104, "onchange", EventCallback.Factory.CreateBinder(this, (int? value) => { _birthYear = value; _onChanged(); }, _birthYear));
        builder.SetUpdatesAttributeName("value");
        foreach (var year in _years)
        {
            builder.OpenElement(105, "option");
            builder.AddAttribute(106, "value", year);
            builder.AddContent(107, year);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        // Birth date errors appear once, under the whole row of dropdowns.
        _renderFieldError(builder, 108, "BirthDate");
        builder.CloseElement();

        _renderTextField(builder, 109, "Город", true, _command.CityName, value => _command.CityName = value, "CityName");
        _renderTextField(builder, 110, "Email", false, _command.Email, value => _command.Email = value, "Email");

        // The toggle flips the current flag and ignores the value carried by the change event.
        _renderCheckbox(builder, 111, _notificationsCommand.SmsNotificationsEnabled,
            () => _notificationsCommand.SmsNotificationsEnabled = !_notificationsCommand.SmsNotificationsEnabled,
            "Клиент согласен на рассылку по SMS");
        _renderCheckbox(builder, 112, _notificationsCommand.EmailNotificationsEnabled,
            () => _notificationsCommand.EmailNotificationsEnabled = !_notificationsCommand.EmailNotificationsEnabled,
            "Клиент согласен на рассылку по e-mail");

        builder.OpenElement(113, "div");
        builder.AddAttribute(114, "class", "fixed_bottom panel_light no_radius separate_top_light content_body_small display_flex");
        builder.OpenElement(115, "div");
        builder.AddAttribute(116, "class", "col_6");
        builder.OpenElement(117, "button");
        builder.AddAttribute(118, "class", "fit_width");
        // Only notifies the parent; the commands are left as they are.
        builder.AddAttribute(119, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCancel.InvokeAsync(null)));
        builder.AddContent(120, "Отмена");
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(121, "div");
        builder.AddAttribute(122, "class", "col_6");
        builder.OpenElement(123, "button");
        builder.AddAttribute(124, "class", "button_active fit_width");
        builder.AddAttribute(125, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onSubmit));
        // Follows _isCreateClientDisable as last computed by _onChanged. Edits that do not run
        // _onChanged, such as gender clicks or checkboxes, leave the button's state unchanged.
        builder.AddAttribute(126, "disabled", _isCreateClientDisable);
        builder.AddContent(127, "Подтвердить");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Renders a labelled text input bound through setter, followed by its FieldError. Keyup runs
    /// _onChanged so the submit state follows the typed text, and the region lets each call site
    /// use one outer sequence number while the inner frames reuse 0 to 10.
    /// </summary>
    private void _renderTextField(RenderTreeBuilder builder, int sequence, string title, bool isRequired, string? value, Action<string?> setter, string fieldName)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form_control indent_half");
        builder.OpenElement(2, "span");
        builder.AddAttribute(3, "class", isRequired ? "input_header required" : "input_header");
        builder.AddContent(4, title);
        builder.CloseElement();
        builder.OpenElement(5, "input");
        builder.AddAttribute(6, "type", "text");
        builder.AddAttribute(7, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, _onChanged));
        builder.AddAttribute(8, "value", BindConverter.FormatValue(value));
        builder.AddAttribute(9, "oninput", EventCallback.Factory.CreateBinder(this, setter, value));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        _renderFieldError(builder, 10, fieldName);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// The region lets this be placed at any sequence number; FieldError receives the whole Errors
    /// dictionary plus the field name to look up.
    /// </summary>
    private void _renderFieldError(RenderTreeBuilder builder, int sequence, string fieldName)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<FieldError>(0);
        builder.AddComponentParameter(1, "Errors", Errors);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a checkbox with its caption inside a label; isChecked reflects the flag at render
    /// time, and toggle is called on each change.
    /// </summary>
    private void _renderCheckbox(RenderTreeBuilder builder, int sequence, bool isChecked, Action toggle, string title)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "indent_half");
        builder.OpenElement(2, "label");
        builder.OpenElement(3, "input");
        builder.AddAttribute(4, "type", "checkbox");
        builder.AddAttribute(5, "checked", isChecked);
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, toggle));
        builder.CloseElement();
        builder.OpenElement(7, "span");
        builder.AddContent(8, title);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    #endregion Render

    #region Timer

    /// <summary>
    /// Sets the deadline one minute ahead and restarts the countdown.
    /// </summary>
    private void _resetTime()
    {
        _maxPeriodActive = DateTime.Now.Add(_codeActivePeriod);

        _startTimer();
    }

    private void _startTimer()
    {
        // Cancelling the previous loop first makes it stop at its next check instead of ticking
        // alongside the new one.
        _stopTimer();

        // The loop captures this local source rather than reading _tokenSource, which _stopTimer
        // clears and a later start replaces. Each loop therefore keeps watching the source that
        // was current when it started.
        var tokenSource = new CancellationTokenSource();
        _tokenSource = tokenSource;

        _timer = Task.Run(async () =>
        {
            // The loop checks its own token source, so once _stopTimer cancels it the loop ends
            // after the current one-second wait.
            while (!tokenSource.IsCancellationRequested)
            {
                try
                {
                    // The delay is not tied to the token, so cancellation is noticed only at the
                    // next loop check, after a pending tick has run _checkCodeTimer once more.
                    await Task.Delay(TimeSpan.FromSeconds(1));

                    _checkCodeTimer();
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch
                {
                }
            }
        });
    }

    /// <summary>
    /// Does nothing when no loop is running; otherwise it cancels the loop and forgets it without
    /// waiting for it to finish.
    /// </summary>
    private void _stopTimer()
    {
        if (_timer != null)
        {
            _tokenSource?.Cancel();
            _tokenSource = null;
            _timer = null;
        }
    }

    /// <summary>
    /// Runs on a thread-pool thread, so the re-render is requested through InvokeAsync, which runs
    /// StateHasChanged on the component's dispatcher. The loop keeps ticking after the deadline;
    /// once the remainder is negative, for example 61 seconds after sending, the resend link
    /// replaces the countdown.
    /// </summary>
    private void _checkCodeTimer()
    {
        _codeTimer = _maxPeriodActive.Subtract(DateTime.Now);

        _isResendCode = _codeTimer < TimeSpan.Zero;

        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Stops the countdown so the loop stops requesting renders of a component that is gone, apart
    /// from any tick already waiting.
    /// </summary>
    public void Dispose()
    {
        _stopTimer();
    }

    #endregion Timer
}

/*
 * Code-entry step of login that counts down until a new code may be requested and passes the typed
 * code to the parent. The parent supplies NextResendCodeDt, and OnParametersSet restarts a
 * background timer whenever that value changes. The timer recomputes the remaining time each
 * second and re-renders through InvokeAsync. Resend and submit only raise the OnResendCode and
 * OnEnterCode callbacks, and Dispose stops the timer.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Domain.Authorization;

namespace Drarotor.RetailService.Mobile.Components.Pages.Login;

public partial class EnterCodeLogin : IDisposable
{

    #region Fields
    private bool _isLoad;
    private Task? _timer;
    private CancellationTokenSource? _timerTokenSource;
    /// <summary>
    /// Дата время следующего перезапуска кода
    /// </summary>
    private DateTime _nextResendCodeDt;
    /// <summary>
    /// Only its length is used: a code counts as valid when it has exactly as many characters as
    /// the mask.
    /// </summary>
    private readonly string _codeMask = "XXXX";
    #endregion

    #region Properties
    /// <summary>
    /// Событие перезапуска кода
    /// </summary>
    [Parameter]
    public EventCallback OnResendCode { get; set; }

    /// <summary>
    /// Событие отправки кода
    /// </summary>
    [Parameter]
    public EventCallback<string> OnEnterCode { get; set; }

    /// <summary>
    /// Дата время следующего перезапуска кода
    /// </summary>
    [Parameter]
    public DateTime NextResendCodeDt { get; set; }

    /// <summary>
    /// Ошибка при отправки кода 
    /// </summary>
    [Parameter]
    public string? Error { get; set; }

    private bool _isResendCode { get; set; }
    private TimeSpan _codeTimer { get; set; }

    private CheckCode _query { get; set; } = new CheckCode();
    #endregion

    #region Methods

    protected override void OnInitialized()
    {
        base.OnInitialized();
        _query.Code = "";
        // Resend stays allowed until a timer computes otherwise. If the parent never sets
        // NextResendCodeDt, it equals the field's default value and no timer starts.
        _isResendCode = true;
    }

    protected override void OnParametersSet()
    {
        // Comparing with the stored copy keeps re-renders with an unchanged date from restarting
        // the countdown.
        if (_nextResendCodeDt != NextResendCodeDt)
        {
            _nextResendCodeDt = NextResendCodeDt;
            _startTimer();
        }
        base.OnParametersSet();
    }

    private void OnChanged(ChangeEventArgs ev)
    {
        _query.Code = (string?)ev.Value;
    }

    private async Task _resendCode()
    {
        if (OnResendCode.HasDelegate)
        {
            await OnResendCode.InvokeAsync();
        }
    }

    private void _startTimer()
    {
        // Cancels any earlier loop first so that only one timer updates the shared fields.
        _stopTimer();
        var tokenSource = new CancellationTokenSource();
        _timerTokenSource = tokenSource;

        _timer = Task.Run(async () =>
        {
            // Example: with the date 30 seconds ahead, the remaining time is 00:00:30, and resend
            // stays off until the value goes negative.
            _codeTimer = _nextResendCodeDt - DateTime.Now;
            _isResendCode = _codeTimer < TimeSpan.Zero;
            await InvokeAsync(StateHasChanged);
            // The delay takes no token, so cancellation is seen at the next check, up to a second
            // later.
            while (!tokenSource.IsCancellationRequested)
            {
                try
                {
                    await Task.Delay(TimeSpan.FromSeconds(1));
                    _codeTimer = _nextResendCodeDt - DateTime.Now;
                    _isResendCode = _codeTimer < TimeSpan.Zero;
                    await InvokeAsync(StateHasChanged);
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

    private void _stopTimer()
    {
        if (_timer != null)
        {
            _timerTokenSource?.Cancel();
            _timerTokenSource = null;
            _timer = null;
        }
    }

    /// <summary>
    /// A null code yields null, which differs from the mask length, so it counts as invalid.
    /// </summary>
    private bool _isInvalidMask() => _query?.Code?.Length != _codeMask.Length;

    private async Task _loginSubmit()
    {
        if (string.IsNullOrEmpty(_query.Code))
        {
            return;
        }
        _isLoad = true;

        if (OnEnterCode.HasDelegate)
        {
            await OnEnterCode.InvokeAsync(_query.Code);
        }

        _isLoad = false;
        await InvokeAsync(StateHasChanged);
    }

    public void Dispose()
    {
        _stopTimer();
    }
    #endregion
}

/*
 * Runs a basket through an SBP payment in steps, with _rtomSbpType choosing the current step: an
 * email check, a UIN check for each marked item, sending the UINs, and creating a payment that
 * returns a QR code. OnParametersSetAsync copies the basket into _rtomCalcBasketListToSbp. It
 * skips the email step when the basket already has email agreement. _createQr needs every marked
 * item to hold a UIN, stores the payment id on Basket and then starts a background loop. Every few
 * seconds the loop asks whether the payment succeeded; on success it stops, raises the success
 * event and navigates back. Dispose stops the loop.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Log;
using Drarotor.RetailService.Mobile.Domain.Payment;
using Drarotor.RetailService.Mobile.Domain.Rtom.Commands;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.RtomSbp
{
    public partial class Index : ShellNavigationPageBase, IDisposable
    {
        /// <summary>
        /// Client for every server call on this page: error logging, the email check, UIN checks,
        /// sending UINs, creating the payment and polling its status.
        /// </summary>
        [Inject]
        RtomClient ApiClient { get; set; }

        /// <summary>
        /// Moves to CheckUins after a good email check or when the basket already has agreement, to
        /// ShowQr after the payment is created, and to Error when parameter setup throws.
        /// </summary>
        private RtomSbpType _rtomSbpType = RtomSbpType.CheckEmail;
        /// <summary>
        /// Starts as true; together with a non-empty email it decides what _canAllowEmail returns.
        /// </summary>
        private bool _checkAgreement = true;
        private string _email;
        public RtomSbpBasket Basket { get; set; }
        /// <summary>
        /// Working copy of the basket items that holds each item's UIN, check state, loading flag
        /// and error message; _checkUin changes entries in place.
        /// </summary>
        private RtomCalcBasketListToSbp _rtomCalcBasketListToSbp;

        private string _qrCode;
        /// <summary>
        /// Errors keyed by field name, with "summary" for general messages; some paths replace the
        /// whole dictionary with the server's.
        /// </summary>
        private Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

        /// <summary>
        /// _startTimer creates these two only while the token source is null; _stopTimer sets both
        /// back to null.
        /// </summary>
        Task _checkPayTimer;
        CancellationTokenSource _checkPayToken;
        /// <summary>
        /// Seconds between payment status polls, multiplied by 1000 for Task.Delay.
        /// </summary>
        int timerInterval = 3;

        private bool _isMarket;
        private string _headerPageCaption = "Оплата СБП";
        private string _baseError = "Ошибка при выполнении запроса";

        protected override async Task OnParametersSetAsync()
        {
            try
            {
                if (Param is RtomSbpBasket basket)
                {
                    Basket = basket;
                    _email = Basket.Email;
                    // Unmarked items start as checked, so only marked items need a UIN check; a
                    // basket with one marked and two unmarked items starts with two of three
                    // checked.
                    _rtomCalcBasketListToSbp = new RtomCalcBasketListToSbp
                    {
                        Data = Basket?.Items?.Select(c => new RtomCalcBasketToSbpItem
                        {
                            Name = c.Name,
                            SapCode = c.SapCode,
                            BarCode = c.Barcode,
                            IsMarket = c.IsMarket,
                            IsUinChecked = !c.IsMarket,
                            PositionNumber = c.PositionNumber
                        }).ToList()
                    };
                    // Comparing with true gives false when Items is null.
                    _isMarket = Basket?.Items?.Any(c => c.IsMarket) == true;
                    if (Basket?.IsEmailAgree == true)
                    {
                        _rtomSbpType = RtomSbpType.CheckUins;
                    }
                }
            }
            catch (Exception ex)
            {
                _rtomSbpType = RtomSbpType.Error;
                // Adds employee and shop codes to the exception before it is logged.
                ex.Data.Add("CreatePaymentSbp", $"EmployeeCode: {StateManager.GetEmployeeCode()}, " +
                                     $"StoreConsCode: {StateManager.GetActualShopCode()}");
                await StateManager.ExecApi(() => ApiClient.LogErrorAsync(new LogRequestModel { Exception = ex }));
            }

            await base.OnParametersSetAsync();
        }

        private bool _canAllowEmail()
        {
            return _checkAgreement && !string.IsNullOrEmpty(_email);
        }

        /// <summary>
        /// Returns false for a null or empty list; otherwise true only when every item is checked.
        /// </summary>
        private bool _canCreateQrCode()
        {
            if (_rtomCalcBasketListToSbp?.Data?.Any() == true)
            {
                return _rtomCalcBasketListToSbp?.Data?.All(c => c.IsUinChecked) == true;
            }

            return false;
        }

        /// <summary>
        /// Clears errors so messages from the previous step are not shown on the new one.
        /// </summary>
        private void _changeViewType(RtomSbpType rtomSbpType)
        {
            _errors.Clear();
            _rtomSbpType = rtomSbpType;
        }

        private async Task _checkEmail()
        {
            try
            {
                NotifierService.ShowLoader();
                _errors.Clear();
                var itemApiResponse = await StateManager.ExecApi(() =>
                    ApiClient.CheckEmailAsync(new RtomCheckEmailCommand
                    {
                        Email = _email
                    }));
                // A null response or null item gives only the generic summary error.
                if (itemApiResponse?.Item == null)
                {
                    _errors.Add("summary", new List<string> { _baseError });
                    return;
                }

                // Both the call-level and the result-level success flags must be true to move on.
                if (itemApiResponse.IsSuccess && itemApiResponse.Item.IsSuccess)
                {
                    _changeViewType(RtomSbpType.CheckUins);
                    return;
                }

                _errors = itemApiResponse.Item.Errors;
            }
            catch
            {
                _errors.Add("summary", new List<string> { _baseError });
            }
            finally
            {
                // Runs on every path, including the early returns, so the loader is always hidden.
                NotifierService.HideLoader();
            }
        }

        /// <summary>
        /// Only the first item with the given position is checked; an unknown position does
        /// nothing.
        /// </summary>
        private async Task _checkUin(int positionNumber)
        {
            var basketItem =
                _rtomCalcBasketListToSbp.Data.Where(c => c.PositionNumber == positionNumber).FirstOrDefault();

            if (basketItem != null)
            {
                try
                {
                    // Resets the item first, so it reads as unchecked while the call runs and
                    // stays so if the call fails.
                    basketItem.IsUinChecked = false;
                    basketItem.ErrorMessage = "";
                    basketItem.IsLoading = true;
                    var itemApiResponse = await StateManager.ExecApi(() =>
                        ApiClient.CheckUinsAsync(new RtomCheckUinsCommand
                        {
                            Data = basketItem,
                            ShopConsCode = StateManager.GetActualShopCode(),
                            Bukrs = Basket.Bukrs
                        }));
                    if (itemApiResponse?.Item != null)
                    {
                        if (itemApiResponse.IsSuccess && itemApiResponse.Item.IsSuccess)
                        {
                            // _createQr later sends this UIN to the server.
                            basketItem.Uin = itemApiResponse.Item.Data.Uin;
                            basketItem.IsUinChecked = true;
                            return;
                        }
                        
                        // Takes the first message of the first error key; an empty dictionary
                        // gives a pair with a null Value, so the generic message is used.
                        basketItem.ErrorMessage = itemApiResponse.Item.Errors.FirstOrDefault().Value?.FirstOrDefault() ?? _baseError;
                        return;
                    }
                    basketItem.ErrorMessage = _baseError;

                }
                catch
                {
                    basketItem.ErrorMessage = _baseError;
                }
                finally
                {
                    // Clears the loading flag on every path, including success and failure.
                    basketItem.IsLoading = false;
                }
            }
        }

        private async Task _createQr()
        {
            try
            {
                NotifierService.ShowLoader();
                _errors.Clear();

                // Stops before any server call when any marked item still has no UIN.
                if (_rtomCalcBasketListToSbp?.Data == null || _rtomCalcBasketListToSbp.Data.Any(c => c.IsMarket && string.IsNullOrEmpty(c.Uin)))
                {
                    _errors.Add("summary", new List<string> { "Уины не распознаны" });
                    return;
                }

                // UINs are sent only when the basket has marked items, but the list covers all
                // items, with an empty UIN for those that have none.
                if (_rtomCalcBasketListToSbp.Data.Where(c => c.IsMarket).Any())
                {
                    var uinsInfo = _rtomCalcBasketListToSbp
                        .Data
                        .Select(c => new RtomSendUinItem
                        {
                            SapCode = c.SapCode,
                            Uin = c.Uin ?? "",
                            IsMarket = c.IsMarket
                        }).ToList();
                    
                    var sendUinResultResponse = await StateManager.ExecApi(() =>
                        ApiClient.SendUinsAsync(new RtomSendUinsCommand
                        {
                            OrderNum = Basket.ReserveId,
                            Uins = uinsInfo
                        }));
                    // Only the result-level flag is checked here; a null response or item gives
                    // the generic error.
                    if (sendUinResultResponse ?.Item != null)
                    {
                        if (!sendUinResultResponse.Item.IsSuccess)
                        {
                            _errors = sendUinResultResponse.Item.Errors;
                            return;
                        }
                    }
                    else
                    {
                        _errors.Add("summary", new List<string> { _baseError });
                        return;
                    }
                }

                var firstMarket = new RtomProduct();

                var itemApiResponse = await StateManager.ExecApi(() =>
                    ApiClient.CreatePaymentSbpAsync(new CreatePaymentRequest
                    {
                        Bukrs = Basket.Bukrs,
                        ClientFullName = !string.IsNullOrEmpty(Basket.FirstName)
                            ? $"{Basket.LastName} {Basket.FirstName} {Basket.MiddleName}"
                            : null,
                        ClientEmail = _email,
                        ClientPhone = Basket.MobilePhone,
                        PaymentNum = Basket.ReserveId,
                        PaymentSum = Basket.Sum,
                        Employee1CId = StateManager.GetEmployeeId,
                        ShopCode = StateManager.GetActualShopCode()
                    }));
                if (itemApiResponse?.Item != null)
                {
                    if (itemApiResponse.IsSuccess && itemApiResponse.Item.IsSuccess)
                    {
                        // The payment id is stored on Basket because _timerCallback polls with it.
                        Basket.PaymentId = itemApiResponse.Item.PaymentId;
                        _qrCode = itemApiResponse.Item.QrCode;
                        _headerPageCaption = "Отсканируйте QR-код";
                        _changeViewType(RtomSbpType.ShowQr);
                        // Polling starts only after the payment id is set.
                        _startTimer();
                        return;
                    }
                    _errors = itemApiResponse.Item.Errors;
                    return;
                }
                // Reached when the response or its item is null.
                _errors.Add("summary", new List<string> { _baseError });

            }
            catch
            {
                _errors.Add("summary", new List<string> { _baseError });
            }
            finally
            {
                NotifierService.HideLoader();
            }
        }

        /// <summary>
        /// Looks up the first basket item with this SAP code and falls back to the bundled
        /// placeholder image.
        /// </summary>
        private string _getPhoto(string sapCode)
        {
            var bItem = Basket?.Items?.Where(c => c.SapCode == sapCode).FirstOrDefault();
            return bItem?.PhotoBytesString ?? "_content/Drarotor.RetailService.Mobile.Components/images/noimage.png";
        }

        /// <summary>
        /// Starts at most one loop per token source. The loop runs on the thread pool, waiting the
        /// interval and then polling; cancelling during the wait throws OperationCanceledException,
        /// which ends the loop. It re-reads _checkPayToken on each pass because _stopTimer sets it
        /// to null.
        /// </summary>
        private void _startTimer()
        {
            if (_checkPayToken == null)
            {
                _checkPayToken = new CancellationTokenSource();
                _checkPayTimer = Task.Run(async () =>
                {
                    while (_checkPayToken?.IsCancellationRequested == false)
                    {
                        try
                        {
                            if (_checkPayToken != null)
                            {
                                await Task.Delay(timerInterval * 1000, _checkPayToken.Token);
                                await _timerCallback();
                                continue;
                            }
                            break;
                        }
                        catch (OperationCanceledException)
                        {
                            break;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Exceptions are swallowed, so a failed poll does not end the loop and the next pass tries
        /// again.
        /// </summary>
        private async Task _timerCallback()
        {
            try
            {
                var response = await StateManager.ExecApi(() =>
                    ApiClient.IsPaySuccessAsync(new RtomCheckPaySuccess
                    {
                        PayId = Basket.PaymentId
                        
                    }));

                if (response != null && response.IsSuccess && response.Item)
                {
                    // Stops the loop before navigating so no further polls run for this page.
                    _stopTimer();
                    StateManager.OnSbpPaySuccessEvent();
                    // Goes through InvokeAsync because this runs on the background loop's thread,
                    // not the component's dispatcher.
                    await InvokeAsync(() => GoBack());
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Acts only while a loop exists: it cancels and disposes the token, then clears both
        /// fields so _startTimer can start a new loop.
        /// </summary>
        public void _stopTimer()
        {
            if (_checkPayTimer != null)
            {
                _checkPayToken?.Cancel();
                _checkPayToken?.Dispose();
                _checkPayToken = null;
                _checkPayTimer = null;
            }
        }

        /// <summary>
        /// Stops polling when the page is disposed, so no status calls or navigation follow.
        /// </summary>
        public override void Dispose()
        {
            _stopTimer();
            base.Dispose();
        }
    }
}

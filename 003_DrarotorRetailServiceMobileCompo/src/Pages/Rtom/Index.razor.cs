/*
 * Runs an RTOM cheque on one page. A client is chosen or registered, and products are found and
 * added unit by unit. Each change of client, codes or coupon recalculates the basket on the server
 * through _calcBasket, the only place a non-empty code list is committed. _purchase reserves the
 * order, checks SBP payment and, after taking the values its pop-up needs, resets the cheque.
 * Forms and pop-ups are chosen by _openFormType and _popupFormType before the shared OpenForm and
 * OpenPopUpForm are called; the SBP payment event subscribed in OnInitializedAsync is removed in
 * Dispose.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Pages.Rtom.Classes;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Rtom.Commands;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using Drarotor.RetailService.Mobile.Domain.Rtom.Queries;
using Drarotor.RetailService.Mobile.Domain.Rtom.Requests;
using Drarotor.RetailService.Mobile.Domain.Rtom.Responses;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom;

/// <summary>
/// Чек RTOM: вкладки клиента, товара и корзины, формы поиска и регистрации клиента, поиска товара,
/// наличия в других магазинах и запроса email; резерв заказа и переход к оплате СБП.
/// </summary>
public partial class Index : ShellNavigationPageBase
{
    [Inject]
    private RtomClient ApiClient { get; set; }

    private RtomTabType _tabType = RtomTabType.Client;
    private RtomOpenFormType _openFormType;
    private RtomPopupFormType _popupFormType;

    /// <summary>
    /// Never null: an empty instance means no client, and _isClientSet checks only ClientId.
    /// </summary>
    private RtomClientInfo _clientInfo = new();
    /// <summary>
    /// Phone typed in the client search, passed on to the registration form.
    /// </summary>
    private string _clientNumber;
    private Dictionary<string, List<string>> _clientErrors;

    private RtomProduct _product;
    private bool _isProductLoading;
    /// <summary>
    /// Availability in other stores; reset before each request so the form opens only on a fresh
    /// result.
    /// </summary>
    private RtomGetProductShopsResponse _productShops;

    /// <summary>
    /// Коды товаров корзины: каждая единица товара - отдельная запись
    /// </summary>
    private List<RtomSapCodeInfo> _sapCodes = new();
    /// <summary>
    /// Result of the last server calculation; null while the basket is empty.
    /// </summary>
    private RtomCalcBasketList _basket;
    private string _coupon;
    private bool _allowUseBonuses;
    /// <summary>
    /// Stays null when the config request fails.
    /// </summary>
    private RtomServerConfig _serverConfig;
    private Dictionary<string, List<string>> _errors;

    /// <summary>
    /// These four hold results for the reserve pop-up after the basket itself has been reset.
    /// </summary>
    private RtomPurchase _reserve;
    private bool _isAllCrossPromo;
    private string _priceTotal;
    private RtomSbpBasket _sbpBasket;

    private bool _isClientSet => !string.IsNullOrEmpty(_clientInfo?.ClientId);
    /// <summary>
    /// Each line counts its Result, or its Price when no Result came back: lines of 900/1000 and
    /// null/500 sum to 1400.
    /// </summary>
    private decimal _basketTotal => _basket?.Data?.Sum(c => c.Result ?? c.Price) ?? 0;

    /// <summary>
    /// Units of one code are separate lines, so the group size is the unit count and the group's
    /// first line supplies the shown data; lines without a code form one group.
    /// </summary>
    private List<RtomBasketItemViewData> _basketItems => _basket?.Data?
        .GroupBy(c => c.SapCodeInfo?.SapCode)
        .Select(g => new RtomBasketItemViewData { Data = g.First(), Count = g.Count() })
        .ToList() ?? new();

    protected override async Task OnInitializedAsync()
    {
        // Subscribed before any await; Dispose removes it.
        StateManager.OnSbpPaySuccess += _onSbpPaySuccess;
        var response = await StateManager.ExecApi(() => ApiClient.GetServerConfigAsync(new BaseRequest
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        }));
        if (response.IsSuccess)
        {
            _serverConfig = response.Item;
        }
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// async void because it is an event handler; the pop-up opens through InvokeAsync since the
    /// event may come from outside the renderer's context.
    /// </summary>
    private async void _onSbpPaySuccess(object sender, EventArgs e)
    {
        _popupFormType = RtomPopupFormType.SbpPaySuccess;
        await InvokeAsync(OpenPopUpForm);
    }

    private void _setTab(RtomTabType tabType)
    {
        _tabType = tabType;
    }

    private void _openForm(RtomOpenFormType formType)
    {
        // Errors of the previous client form are dropped; _submitClient goes on from step to step
        // only while _clientErrors stays null.
        _clientErrors = null;
        _openFormType = formType;
        OpenForm();
    }

    private void _openPopUp(RtomPopupFormType popupFormType)
    {
        _popupFormType = popupFormType;
        OpenPopUpForm();
    }

    #region Client

    private async Task _selectClient(RtomClientInfo clientInfo)
    {
        // The basket is recalculated with the same codes because the calculation takes the client
        // id; with no codes it is only cleared.
        _clientInfo = clientInfo;
        CloseForm();
        await _calcBasket(_sapCodes);
    }

    private void _registerClient(string phone)
    {
        _clientNumber = phone;
        _openForm(RtomOpenFormType.CreateClient);
    }

    private async Task _clearClient()
    {
        // An empty instance, not null, so _isClientSet and the ClientId reads keep working.
        _clientInfo = new();
        await _calcBasket(_sapCodes);
    }

    /// <summary>
    /// Создание или изменение клиента, затем его настройки рассылок и загрузка карточки
    /// </summary>
    private async Task _submitClient(RtomClientSetupCommand setup)
    {
        // The loader covers all steps; each later step runs only while _clientErrors is still null
        // and a client id came back.
        NotifierService.ShowLoader();
        var clientId = new RtomClientId();
        // The open form decides between create and edit; both return the client id in the same
        // shape.
        if (_openFormType == RtomOpenFormType.CreateClient)
        {
            (await StateManager.ExecApi(() => ApiClient.CreateClientAsync(_toClientCommand<RtomCreateClientCommand>(setup.BaseCommand))))
                .HandleResponse(ref clientId, ref _clientErrors);
        }
        else
        {
            var command = _toClientCommand<RtomEditClientCommand>(setup.BaseCommand);
            // Edit targets the currently selected client; _toClientCommand copies no id.
            command.ClientId = _clientInfo.ClientId;
            (await StateManager.ExecApi(() => ApiClient.EditClientAsync(command)))
                .HandleResponse(ref clientId, ref _clientErrors);
        }

        if (_clientErrors == null && !string.IsNullOrEmpty(clientId.ClientId))
        {
            // Notification settings need the id just returned, so they can only be set after
            // create or edit.
            setup.NotificationsCommand.ClientId = clientId.ClientId;
            (await StateManager.ExecApi(() => ApiClient.SetNotificationsAsync(setup.NotificationsCommand)))
                .HandleResponse(ref _clientErrors);
        }

        if (_clientErrors == null && !string.IsNullOrEmpty(clientId.ClientId))
        {
            // The card is loaded by the returned id and phone; selecting it closes the form and
            // recalculates the basket.
            var clientInfo = new RtomClientInfo();
            (await StateManager.ExecApi(() => ApiClient.GetClientInfoAsync(new RtomGetClientInfoQuery
            {
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode(),
                ClientId = clientId.ClientId,
                ClientPhone = clientId.ClientPhone
            }))).HandleResponse(ref clientInfo, ref _clientErrors);

            if (_clientErrors == null)
            {
                await _selectClient(clientInfo);
            }
        }
        NotifierService.HideLoader();
    }

    /// <summary>
    /// Copies the fields shared by the create and edit commands and adds the employee and shop
    /// codes; any id is left to the caller.
    /// </summary>
    private T _toClientCommand<T>(RtomClientBaseCommand source) where T : RtomClientBaseCommand, new()
    {
        return new T
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            LastName = source.LastName,
            FirstName = source.FirstName,
            MiddleName = source.MiddleName,
            BirthDate = source.BirthDate,
            Gender = source.Gender,
            CityName = source.CityName,
            Email = source.Email,
            MobilePhone = source.MobilePhone,
            Friend = source.Friend
        };
    }

    #endregion

    #region Product

    /// <summary>
    /// Товар из поиска приходит полным; товар из истории клиента догружается по коду
    /// </summary>
    private async Task _selectProduct(RtomProductBase product)
    {
        // Search results are already full products; a history row is a base item and is reloaded
        // by its code.
        if (product is RtomProduct fullProduct)
        {
            _product = fullProduct;
        }
        else
        {
            // The loading flag is set on the tapped history row, not on the page.
            product.IsLoading = true;
            await _loadProduct(product.SapCode);
            product.IsLoading = false;
        }
        // The form closes and the product tab opens even if the load found nothing, which leaves
        // the previous product shown.
        CloseForm();
        _setTab(RtomTabType.Product);
    }

    /// <summary>
    /// The product search is reused as a lookup by code.
    /// </summary>
    private async Task _loadProduct(string sapCode)
    {
        _isProductLoading = true;
        var items = new RtomProductItems();
        (await StateManager.ExecApi(() => ApiClient.SearchProductsAsync(new RtomSearchProductQuery
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            ClientId = _clientInfo.ClientId,
            SearchString = sapCode
        }))).HandleResponse(ref items, ref _errors);

        // Exact code match first, then the first result, then the current product: a search for
        // "123" that returns "1234" and "123" picks "123", and no results keeps _product as it
        // was.
        _product = items.Items?.FirstOrDefault(c => c.SapCode == sapCode) ?? items.Items?.FirstOrDefault() ?? _product;
        _isProductLoading = false;
    }

    private async Task _addProduct(RtomSapCodeInfo sapCodeInfo)
    {
        // A new list is passed, so _sapCodes changes only if the calculation succeeds.
        await _calcBasket([.. _sapCodes, sapCodeInfo]);
    }

    private async Task _removeProduct(RtomSapCodeInfo sapCodeInfo)
    {
        // Works on a copy and removes one unit, the first entry with that code; if none matches,
        // Remove(null) changes nothing.
        var sapCodes = _sapCodes.ToList();
        sapCodes.Remove(sapCodes.FirstOrDefault(c => c.SapCode == sapCodeInfo.SapCode));
        await _calcBasket(sapCodes);
    }

    /// <summary>
    /// Предложение для клиента приходит строкой расчёта и показывается на карточке товара
    /// </summary>
    private async Task _generateOffer(RtomSapCodeInfo sapCodeInfo)
    {
        // The offer is calculated for this one code and the current client, apart from the basket.
        var offer = new RtomCalcBasketList();
        (await StateManager.ExecApi(() => ApiClient.GenerateOfferAsync(new RtomGenerateOfferCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            ClientId = _clientInfo.ClientId,
            SapCodes = [sapCodeInfo]
        }))).HandleResponse(ref offer, ref _errors);

        var line = offer.Data?.FirstOrDefault(c => c.SapCodeInfo?.SapCode == sapCodeInfo.SapCode);
        if (line != null && _product != null)
        {
            // A new instance: the product tab takes it as a new product and drops its "no offers" note.
            _product = JsonSerializer.Deserialize<RtomProduct>(JsonSerializer.Serialize(_product));
            _product.OfferName = line.OfferName;
            _product.ExtraOfferName = line.ExtraOfferName;
            _product.Discount = line.Discount;
            _product.BonusesUsed = line.BonusesUsed;
            _product.BonusesDiscount = line.BonusesDiscount;
        }
    }

    private async Task _checkOtherStores(RtomSapCodeInfo sapCodeInfo)
    {
        NotifierService.ShowLoader();
        _productShops = null;
        (await StateManager.ExecApi(() => ApiClient.GetProductShopsAsync(new RtomGetProductShopsRequest
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            SapCode = sapCodeInfo.SapCode,
            ShopCode = StateManager.GetShopCode()
        }))).HandleResponse(ref _productShops, ref _errors);
        NotifierService.HideLoader();

        // The form opens only when an availability result arrived.
        if (_productShops != null)
        {
            _openForm(RtomOpenFormType.OtherStoresForProduct);
        }
    }

    #endregion

    #region Basket

    /// <summary>
    /// Пересчёт корзины; новый список кодов принимается только после успешного расчёта
    /// </summary>
    private async Task _calcBasket(List<RtomSapCodeInfo> sapCodes)
    {
        // An empty list needs no server call: the codes and basket are cleared directly, as after
        // removing the last unit.
        if (sapCodes.Count == 0)
        {
            _sapCodes = sapCodes;
            _basket = null;
            return;
        }

        NotifierService.ShowLoader();
        (await StateManager.ExecApi(() => ApiClient.CalcBasketAsync(new RtomCalcBasketCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            ClientId = _clientInfo.ClientId,
            SapCodes = sapCodes.ToArray(),
            Coupon = _coupon
        }))).HandleResponse(ref _basket, ref _errors, () => _sapCodes = sapCodes);
        NotifierService.HideLoader();
    }

    private async Task _applyCoupon()
    {
        // Recalculates the current codes with whatever is in _coupon; the result tells whether the
        // coupon will be applied.
        await _calcBasket(_sapCodes);
    }

    /// <summary>
    /// Резерв заказа; для заказа розницы проверяется возможность оплаты СБП
    /// </summary>
    private async Task _purchase()
    {
        // The coupon is sent only when the last calculation said it will be applied; the cheque
        // email is the client's own email.
        NotifierService.ShowLoader();
        RtomPurchase reserve = null;
        (await StateManager.ExecApi(() => ApiClient.PurchaseAsync(new RtomPurchaseCommand
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode(),
            ClientId = _clientInfo.ClientId,
            SapCodes = _sapCodes.ToArray(),
            Coupon = _basket.IsCouponWillBeApplied ? _coupon : null,
            AllowUseBonuses = _allowUseBonuses,
            ChequeEmail = _clientInfo.Email
        }))).HandleResponse(ref reserve, ref _errors);

        if (reserve != null)
        {
            // Cleared so an SBP basket from an earlier order can't be offered for this one.
            _sbpBasket = null;
            if (!string.IsNullOrEmpty(reserve.ReserveId))
            {
                // The SBP check uses GetActualShopCode, not the GetShopCode used by every other
                // request here.
                RtomCheckCanPaySbpResponse canPaySbp = null;
                // SBP errors go to their own dictionary, so a failed check still leaves the order
                // reserved and only withholds SBP payment.
                Dictionary<string, List<string>> sbpErrors = null;
                (await StateManager.ExecApi(() => ApiClient.CheckCanPaySbpAsync(new RtomCheckCanPaySbpRequest
                {
                    OrderNumber = reserve.ReserveId,
                    ShopCode = StateManager.GetActualShopCode()
                }))).HandleResponse(ref canPaySbp, ref sbpErrors);

                if (canPaySbp?.Data?.CanPaySbp == true)
                {
                    // Built here because it reads _basket, which is cleared a few lines below.
                    _sbpBasket = _getSbpBasket(reserve, canPaySbp.Data);
                }
            }

            // Order matters: the pop-up values are taken from _basket before the cheque is reset,
            // and the client stays selected for the next cheque.
            _reserve = reserve;
            _isAllCrossPromo = _basket.IsAllCrossPromo;
            _priceTotal = RtomHelper.GetPrice(_basketTotal, "");
            _sapCodes = new();
            _basket = null;
            _coupon = null;
            _allowUseBonuses = false;
            _openPopUp(RtomPopupFormType.OrderReserved);
        }
        NotifierService.HideLoader();
    }

    private RtomSbpBasket _getSbpBasket(RtomPurchase reserve, RtomCheckCanPaySbpModel canPaySbp)
    {
        // Positions are numbered from 1 in basket line order; a line is marked when the SBP check
        // lists its code with IsMarket set.
        return new RtomSbpBasket
        {
            Items = _basket.Data.Select((c, i) => new RtomSbpBasketItem
            {
                Name = c.Name,
                SapCode = c.SapCodeInfo?.SapCode,
                Barcode = c.Barcode,
                PhotoBytesString = c.PhotoBytesString,
                PositionNumber = i + 1,
                IsMarket = canPaySbp.Items?.Any(x => x.SapCode == c.SapCodeInfo?.SapCode && x.IsMarket) == true
            }).ToList(),
            ReserveId = reserve.ReserveId,
            Bukrs = canPaySbp.Bukrs,
            Sum = canPaySbp.Sum,
            FirstName = _clientInfo.FirstName,
            LastName = _clientInfo.LastName,
            MiddleName = _clientInfo.MiddleName,
            MobilePhone = _clientInfo.MobilePhone,
            Email = _clientInfo.Email
        };
    }

    private void _openSbp()
    {
        ClosePopUpForm();
        // The prepared SBP basket goes to the payment page as the navigation parameter; it is null
        // when SBP payment wasn't allowed.
        GoTo("rtomSbp", _sbpBasket);
    }

    #endregion

    /// <summary>
    /// Выход из чека с выбранным клиентом или непустой корзиной требует подтверждения
    /// </summary>
    internal override bool _goBackFromComponent()
    {
        // The base class gets the back press first; the cheque check runs only when it doesn't
        // handle it.
        if (base._goBackFromComponent())
        {
            return true;
        }
        // Returning true keeps the page open while the pop-up asks before the client or basket is
        // lost.
        if (_isClientSet || _sapCodes.Count > 0)
        {
            _openPopUp(RtomPopupFormType.ConfirmGoBack);
            return true;
        }
        return false;
    }

    private void _confirmGoBack()
    {
        ClosePopUpForm();
        // Cleared before GoBack, so _isClientSet is false and no codes remain.
        _clientInfo = new();
        _product = null;
        _sapCodes = new();
        _basket = null;
        GoBack();
    }

    public override void Dispose()
    {
        // Pairs with the subscription in OnInitializedAsync.
        StateManager.OnSbpPaySuccess -= _onSbpPaySuccess;
        base.Dispose();
    }
}

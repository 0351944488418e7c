// Stand-in for the chain's API server: the RtomClient routes of the sale check (the Rtom loyalty system:
// basket calculation with the client's discount, a coupon from the client's promo codes and gifts for an
// e-mail, personal offers, reserving the order at the cash desk, registering and editing a client, stock
// in other stores, and whether the order can be paid by SBP). Part of RtomRoutes, whose lookups and
// discount rule it shares.
using System.Globalization;
using System.Net.Mail;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Rtom.Commands;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using Drarotor.RetailService.Mobile.Domain.Rtom.Requests;
using Drarotor.RetailService.Mobile.Domain.Rtom.Responses;

namespace RetailServiceApi
{
    public partial class StubState
    {
        // Seeded: the products the app offers to add in one tap (gifts for a client's e-mail).
        public RtomServerConfig RtomServerConfig { get; set; } = new();
    }
}

namespace RetailServiceApi.Routes
{
    public static partial class RtomRoutes
    {
        public static void MapRtomCheck(this WebApplication app)
        {
            var api = app.MapGroup("api/Rtom");

            api.MapPost("GetServerConfig", (BaseRequest r, StubState s) => s.RtomServerConfig);

            api.MapPost("CalcBasket", (RtomCalcBasketCommand c, StubState s) => _calc(s, c.ClientId, c.SapCodes, c.Coupon, c.StoreConsCode));

            // Offers come from the client's promo codes, with the client's discount.
            api.MapPost("GenerateOffer", (RtomGenerateOfferCommand c, StubState s) =>
            {
                var client = _client(s, c.ClientId);
                if (client == null)
                {
                    return new RtomCalcBasketList().Error("Клиент не найден");
                }
                var offers = (client.ClientPromocodes ?? []).Select(p => $"{p.Name}: {p.Description} (промокод {p.Promocode})").ToList();
                var lines = offers.Count == 0 ? new List<RtomCalcBasketItem>() : _calc(s, c.ClientId, c.SapCodes, null, c.StoreConsCode).Data ?? [];
                lines.ForEach(l => { l.OfferName = offers[0]; l.ExtraOfferName = offers.ElementAtOrDefault(1); });
                return new RtomCalcBasketList { Data = lines };
            });

            // Retail products go to one reserve, pawnshop products to another; the store's stock goes down,
            // the products join the client's history, and bonuses spent on retail products leave the client's total.
            api.MapPost("Purchase", (RtomPurchaseCommand c, StubState s) =>
            {
                var basket = _calc(s, c.ClientId, c.SapCodes, c.Coupon, c.StoreConsCode);
                if (basket.Data.Count == 0)
                {
                    basket.SetSummaryError("Корзина пуста");
                }
                if (!basket.IsSuccess)
                {
                    var error = new RtomPurchase();
                    basket.GetSummaryErrors()?.ForEach(error.SetSummaryError);
                    return error;
                }
                var client = _client(s, c.ClientId);
                var bonuses = c.AllowUseBonuses && basket.AllowUseBonuses ? Math.Min(int.Parse(client.BonusTotal), basket.Data.Where(l => l.SapCodeInfo.StoreType == StoreType.Retail).Sum(l => l.Result ?? 0)) : 0;
                if (bonuses > 0)
                {
                    client.BonusTotal = (int.Parse(client.BonusTotal) - bonuses).ToString();
                }

                var result = new RtomPurchase();
                foreach (var group in basket.Data.GroupBy(l => l.SapCodeInfo.StoreType))
                {
                    var number = s.NextId().ToString("D10");
                    var sum = group.Sum(l => l.Result ?? 0) - (group.Key == StoreType.Retail ? bonuses : 0);
                    s.RtomReserves.Add(new RtomReserve { ReserveId = "DP" + number, ClientId = c.ClientId, Sum = sum, SapCodes = group.Select(l => l.SapCodeInfo.SapCode).ToList() });
                    if (group.Key == StoreType.Retail)
                    {
                        result.ReserveId = "DP" + number;
                        result.ReserveCleanId = number;
                    }
                    else
                    {
                        result.ReservePawnId = "DP" + number;
                    }
                }
                foreach (var line in basket.Data)
                {
                    var stock = _product(s, line.SapCodeInfo.SapCode).Stock;
                    stock[c.StoreConsCode] = stock.GetValueOrDefault(c.StoreConsCode) - 1;
                }
                if (client != null)
                {
                    s.RtomHistory[client.ClientId] = basket.Data.Select(l => l.SapCodeInfo.SapCode)
                        .Concat(s.RtomHistory.GetValueOrDefault(client.ClientId, [])).Distinct().ToList();
                }
                return result;
            });

            // The order can be paid by SBP when CreatePaymentSbp would take it (a sum to pay, in a store
            // where SBP is available); marked products are those whose pieces carry UINs.
            api.MapPost("CheckCanPaySbp", (RtomCheckCanPaySbpRequest r, StubState s) =>
            {
                var reserve = s.RtomReserves.FirstOrDefault(x => x.ReserveId == r.OrderNumber);
                if (reserve == null)
                {
                    return new RtomCheckCanPaySbpResponse().Error("Заказ не найден");
                }
                return new RtomCheckCanPaySbpResponse
                {
                    Data = new RtomCheckCanPaySbpModel
                    {
                        CanPaySbp = _sbpError(reserve, r.ShopCode) == null,
                        Bukrs = s.Store(r.ShopCode)?.Bukrs,
                        Sum = reserve.Sum,
                        Items = reserve.SapCodes.Distinct().Select(code => new ItemInfo { SapCode = code, IsMarket = s.Uins.Any(u => u.SapCode == code) }).ToList()
                    }
                };
            });

            api.MapPost("CreateClient", (RtomCreateClientCommand c, StubState s) =>
            {
                var result = _validate(s, c, null);
                if (!result.IsSuccess)
                {
                    return result;
                }
                var client = new RtomClientInfo
                {
                    ClientId = s.NextId().ToString("D9"),
                    BonusTotal = "0",
                    Status = new RtomClientStatus { CardType = "Базовая", DiscountPercent = "3", TotalPurchaseAmount = "0" },
                    NextStatus = new RtomClientStatus { CardType = "Серебряная", DiscountPercent = "5", TotalPurchaseAmount = "20000" },
                    ClientPromocodes = []
                };
                s.RtomClients.Add(client);
                _fill(client, c);
                return new RtomClientId { ClientId = client.ClientId, ClientPhone = client.MobilePhone };
            });

            api.MapPost("EditClient", (RtomEditClientCommand c, StubState s) =>
            {
                var client = _client(s, c.ClientId);
                if (client == null)
                {
                    return new RtomClientId().Error("Клиент не найден");
                }
                var result = _validate(s, c, client);
                if (!result.IsSuccess)
                {
                    return result;
                }
                _fill(client, c);
                return new RtomClientId { ClientId = client.ClientId, ClientPhone = client.MobilePhone };
            });

            api.MapPost("SetNotifications", (RtomNotificationsClientCommand c, StubState s) =>
            {
                var client = _client(s, c.ClientId);
                if (client == null)
                {
                    return new CommandResponse().Error("Клиент не найден");
                }
                client.SmsNotificationsEnabled = c.SmsNotificationsEnabled;
                client.EmailNotificationsEnabled = c.EmailNotificationsEnabled;
                return new CommandResponse();
            });

            // Other stores that have the product in stock, and the city of the asking store.
            api.MapPost("GetProductShops", (RtomGetProductShopsRequest r, StubState s) =>
            {
                var product = _product(s, r.SapCode);
                if (product == null)
                {
                    return new RtomGetProductShopsResponse().Error("Товар не найден");
                }
                return new RtomGetProductShopsResponse
                {
                    City = s.Store(r.ShopCode)?.City,
                    ProductPerShopCount = product.Stock
                        .Where(x => x.Key != r.ShopCode && x.Value > 0)
                        .Select(x => new RtomProductPerShopCount { ShopAddress = s.Store(x.Key)?.Address ?? x.Key, Count = x.Value })
                        .ToList()
                };
            });
        }

        /// <summary>
        /// One line per piece. The client's discount applies; a gift (a one-tap product) is free for a
        /// client with an e-mail; a coupon must be one of the client's promo codes; there must be stock.
        /// </summary>
        static RtomCalcBasketList _calc(StubState s, string clientId, RtomSapCodeInfo[] sapCodes, string coupon, string storeConsCode)
        {
            var result = new RtomCalcBasketList { Data = [] };
            var client = _client(s, clientId);
            foreach (var code in sapCodes ?? [])
            {
                var product = _product(s, code.SapCode);
                if (product == null)
                {
                    result.SetSummaryError($"Товар {code.SapCode} не найден");
                    continue;
                }
                var isGift = !string.IsNullOrEmpty(client?.Email) && s.RtomServerConfig.RtomBasketFastAddItems?.Any(i => i.SapCode == product.SapCode) == true;
                var price = product.Price ?? 0;
                var discount = isGift ? price : _discount(product, client);
                result.Data.Add(new RtomCalcBasketItem
                {
                    Name = product.Name,
                    SapCodeInfo = _sapCodeInfo(product),
                    Barcode = product.BarCode,
                    Price = price,
                    Discount = discount,
                    Percent = price == 0 ? 0 : (double)(discount * 100 / price),
                    Result = price - discount,
                    OfferName = isGift ? "Подарок за email" : null,
                    PhotoBytesString = product.PhotoBytesString
                });
            }
            foreach (var group in result.Data.GroupBy(l => l.SapCodeInfo.SapCode))
            {
                if (group.Count() > _product(s, group.Key).Stock.GetValueOrDefault(storeConsCode ?? string.Empty))
                {
                    result.SetSummaryError($"Недостаточно товара «{group.First().Name}» в магазине");
                }
            }
            if (!string.IsNullOrEmpty(coupon))
            {
                var promocode = client?.ClientPromocodes?.FirstOrDefault(p => p.Promocode.Equals(coupon.Trim(), StringComparison.OrdinalIgnoreCase));
                if (promocode == null)
                {
                    result.CouponError = client == null ? "Купон применяется только для клиента" : "Купон не найден";
                }
                else
                {
                    result.CouponInfo = $"{promocode.Name}: {promocode.Description}";
                }
            }
            result.AllowUseBonuses = result.HasBonusesAction = int.TryParse(client?.BonusTotal, out var bonuses) && bonuses > 0;
            result.IsAllCrossPromo = result.Data.Count > 0 && result.Data.All(l => l.Result == 0);
            return result;
        }

        static RtomClientId _validate(StubState s, RtomClientBaseCommand c, RtomClientInfo self)
        {
            var result = new RtomClientId();
            var phone = c.MobilePhone.GetNormalizePhone();
            if (phone == null)
            {
                result.SetFieldError("mobilePhone", "Неверный формат номера телефона");
            }
            else if (s.RtomClients.Any(x => x != self && x.MobilePhone.GetNormalizePhone() == phone))
            {
                result.SetFieldError("mobilePhone", "Клиент с таким телефоном уже зарегистрирован");
            }
            if (string.IsNullOrWhiteSpace(c.FirstName))
            {
                result.SetFieldError("firstName", "Укажите имя");
            }
            if (string.IsNullOrWhiteSpace(c.CityName))
            {
                result.SetFieldError("cityName", "Укажите город");
            }
            if (c.BirthDate == null || c.BirthDate > DateTime.Today.AddYears(-10))
            {
                result.SetFieldError("birthDate", "Неверная дата рождения");
            }
            if (!string.IsNullOrWhiteSpace(c.Email) && !MailAddress.TryCreate(c.Email.Trim(), out _))
            {
                result.SetFieldError("email", "Неверный формат email");
            }
            return result;
        }

        static void _fill(RtomClientInfo client, RtomClientBaseCommand c)
        {
            client.LastName = c.LastName;
            client.FirstName = c.FirstName;
            client.MiddleName = c.MiddleName;
            client.BirthDate = c.BirthDate?.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            client.GenderType = c.Gender;
            client.Gender = c.Gender == GenderType.Female ? "Женский" : "Мужской";
            client.CityName = c.CityName;
            client.Email = string.IsNullOrWhiteSpace(c.Email) ? null : c.Email.Trim();
            client.MobilePhone = c.MobilePhone.GetNormalizePhone();
        }
    }
}

// Stand-in for the chain's API server: RtomClient routes (the Rtom loyalty system: clients by phone,
// their purchase history and discount, products with the store's stock, SMS confirmation of a client's
// phone, e-mail, UINs of marked products in a reserved order, and SBP payment by QR code; the QR code
// holds a link on this stand-in that plays the client's bank and pays).
using System.Net.Mail;
using System.Text.Json;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using Drarotor.RetailService.Mobile.Domain.Payment;
using Drarotor.RetailService.Mobile.Domain.Rtom.Commands;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using Drarotor.RetailService.Mobile.Domain.Rtom.Queries;
using ZXing;
using ZXing.QrCode;

namespace RetailServiceApi.Routes;

public static partial class RtomRoutes
{
    public static void MapRtom(this WebApplication app)
    {
        var api = app.MapGroup("api/Rtom");

        api.MapPost("AuthorizeCode", (MobileIdAuthorizeCodeCommand c, StubState s) => s.SendCode(c.Phone, "подтверждение телефона клиента"));

        api.MapPost("CheckAuthorize", (MobileIdCheckAuthorizeCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            if (!s.TakeCode(c.Guid, c.Code))
            {
                result.SetFieldError("mobilePhone", "Неверный код подтверждения");
            }
            return result;
        });

        // By the client's phone or client id.
        api.MapPost("GetClient", (RtomSearchClientQuery q, StubState s) =>
        {
            var text = q.SearchString?.Trim();
            var phone = text.GetNormalizePhone();
            var client = s.RtomClients.FirstOrDefault(c => c.ClientId == text || (phone != null && c.MobilePhone.GetNormalizePhone() == phone));
            return client == null
                ? new RtomClientId().Error("Клиент не найден")
                : new RtomClientId { ClientId = client.ClientId, ClientPhone = client.MobilePhone };
        });

        api.MapPost("GetClientInfo", (RtomGetClientInfoQuery q, StubState s) =>
            _client(s, q.ClientId) ?? new RtomClientInfo().Error("Клиент не найден"));

        api.MapPost("GetHistiries", (RtomGetHistoryQuery q, StubState s) =>
        {
            var client = _client(s, q.ClientId);
            if (client == null)
            {
                return new RtomHistoryProductItems().Error("Клиент не найден");
            }
            var items = s.RtomHistory.GetValueOrDefault(client.ClientId, new List<string>())
                .Select(code => s.RtomProducts.FirstOrDefault(p => p.SapCode == code))
                .Where(p => p != null)
                .Select(p => new RtomHistoryProduct { Name = p.Name, BarCode = p.BarCode, SapCode = p.SapCode, Price = p.Price, Discount = _discount(p, client), PhotoBytesString = p.PhotoBytesString })
                .ToList();
            return new RtomHistoryProductItems { TotalCount = items.Count, Items = items };
        });

        // Digits search SAP codes and barcodes from their start; text searches names. The discount is the
        // client's, the stock is the store's.
        api.MapPost("SearchProducts", (RtomSearchProductQuery q, StubState s) =>
        {
            var text = q.SearchString?.Trim() ?? string.Empty;
            if (text.Length < 4)
            {
                return new RtomProductItems().Error("Введите не менее 4 символов");
            }
            var client = _client(s, q.ClientId);
            var items = s.RtomProducts
                .Where(p => text.All(char.IsDigit)
                    ? p.SapCode.TrimStart('0').StartsWith(text.TrimStart('0')) || (p.BarCode ?? string.Empty).StartsWith(text)
                    : p.Name.Contains(text, StringComparison.OrdinalIgnoreCase))
                .Select(p => _productFor(s, p, client, q.StoreConsCode))
                .ToList();
            return new RtomProductItems { TotalCount = items.Count, Items = items };
        });

        api.MapPost("SetEmail", (RtomSetEmailToDiscountCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var client = _client(s, c.ClientId);
            if (client == null)
            {
                return result.Error("Клиент не найден");
            }
            if (!_isEmail(c.Email))
            {
                result.SetFieldError("email", "Неверный формат email");
                return result;
            }
            client.Email = c.Email.Trim();
            client.EmailNotificationsEnabled = true;
            return result;
        });

        api.MapPost("CheckEmail", (RtomCheckEmailCommand c) =>
            _isEmail(c.Email) ? new CommandResponse() : new CommandResponse().Error("Неверный формат email"));

        // The employee types the last digits of the UIN on the tag; the store's unsold piece of that
        // product ending with them is the one.
        api.MapPost("CheckUins", (RtomCheckUinsCommand c, StubState s) =>
        {
            var typed = c.Data?.Uin?.Trim() ?? string.Empty;
            if (typed.Length == 0)
            {
                return new RtomCheckUinsResponse().Error("Введите УИН");
            }
            var pieces = s.Uins
                .Where(u => !u.Sold && u.StoreConsCode == c.ShopConsCode && u.SapCode.TrimStart('0') == c.Data.SapCode?.TrimStart('0') && u.Uin.EndsWith(typed))
                .ToList();
            if (pieces.Count != 1)
            {
                return new RtomCheckUinsResponse().Error(pieces.Count == 0 ? "УИН не найден в магазине" : "Найдено несколько УИН, введите больше цифр");
            }
            c.Data.Uin = pieces[0].Uin;
            c.Data.IsUinChecked = true;
            return new RtomCheckUinsResponse { Data = c.Data };
        });

        api.MapPost("SendUins", (RtomSendUinsCommand c, StubState s) =>
        {
            var result = new CommandResponse();
            var reserve = s.RtomReserves.FirstOrDefault(r => r.ReserveId == c.OrderNum);
            if (reserve == null)
            {
                return result.Error("Заказ не найден");
            }
            foreach (var item in (c.Uins ?? new List<RtomSendUinItem>()).Where(i => i.IsMarket))
            {
                var piece = s.Uins.FirstOrDefault(u => u.Uin == item.Uin && !u.Sold && u.SapCode.TrimStart('0') == item.SapCode?.TrimStart('0'));
                if (piece == null || !reserve.SapCodes.Contains(item.SapCode))
                {
                    result.SetSummaryError($"УИН {item.Uin} не подходит к товару {item.SapCode} заказа");
                }
            }
            if (result.IsSuccess)
            {
                c.Uins.Where(i => i.IsMarket).ToList().ForEach(i => reserve.Uins[i.SapCode] = i.Uin);
            }
            return result;
        });

        api.MapPost("CreatePaymentSbp", (CreatePaymentRequest c, HttpContext ctx, StubState s) =>
        {
            var result = new CreatePaymentResponse();
            var reserve = s.RtomReserves.FirstOrDefault(r => r.ReserveId == c.PaymentNum);
            if (reserve == null)
            {
                return result.Error("Заказ не найден");
            }
            if (c.PaymentSum != reserve.Sum)
            {
                result.SetSummaryError($"Сумма оплаты не совпадает с суммой заказа {reserve.Sum} руб.");
            }
            if (_sbpError(reserve, c.ShopCode) is { } sbpError)
            {
                result.SetSummaryError(sbpError);
            }
            if (!_isEmail(c.ClientEmail))
            {
                result.SetSummaryError("Укажите email для отправки чека");
            }
            if (!result.IsSuccess)
            {
                return result;
            }
            var payment = new SbpPayment { Id = s.NextId(), PaymentNum = c.PaymentNum, Sum = c.PaymentSum, Email = c.ClientEmail };
            s.Payments.Add(payment);
            var link = $"{ctx.Request.Scheme}://{ctx.Request.Host}/sbp/{payment.Id}/pay";
            var svg = new BarcodeWriterSvg { Format = BarcodeFormat.QR_CODE, Options = new QrCodeEncodingOptions { Width = 300, Height = 300, Margin = 1 } }.Write(link).Content;
            Console.WriteLine($"SBP payment {payment.Id} for order {c.PaymentNum}, {c.PaymentSum} руб.: the client pays at {link}");
            result.PaymentId = payment.Id;
            result.QrCode = "data:image/svg+xml;base64," + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(svg));
            return result;
        });

        api.MapPost("IsPaySuccess", (RtomCheckPaySuccess c, StubState s) => s.Payments.Any(p => p.Id == c.PayId && p.Paid));

        // The exception comes as whatever JSON the client made of it; it is printed and kept.
        api.MapPost("LogError", (JsonElement body, StubState s) =>
        {
            s.Inbox.Add(body);
            Console.WriteLine($"Rtom app error: {body}");
            return new CommandResponse();
        });

        // The client's bank: opening the QR code's link pays.
        app.MapGet("sbp/{id:int}/pay", (int id, StubState s) =>
        {
            var payment = s.Payments.FirstOrDefault(p => p.Id == id);
            if (payment == null)
            {
                return Results.NotFound("Платёж не найден");
            }
            payment.Paid = true;
            Console.WriteLine($"SBP payment {id} paid; receipt sent to {payment.Email}");
            return Results.Text($"Оплачено {payment.Sum} руб.");
        });
    }

    static RtomClientInfo _client(StubState s, string clientId) =>
        string.IsNullOrEmpty(clientId) ? null : s.RtomClients.FirstOrDefault(c => c.ClientId == clientId);

    static RtomProductRecord _product(StubState s, string sapCode) =>
        s.RtomProducts.FirstOrDefault(p => p.SapCode == sapCode);

    static decimal _discount(RtomProductBase product, RtomClientInfo client) =>
        decimal.TryParse(client?.Status?.DiscountPercent, out var percent) ? Math.Round((product.Price ?? 0) * percent / 100) : 0;

    /// <summary>
    /// A product without SAP code info is a retail one.
    /// </summary>
    static RtomSapCodeInfo _sapCodeInfo(RtomProduct p) =>
        p.SapCodeInfo ?? new RtomSapCodeInfo { SapCode = p.SapCode, StoreType = StoreType.Retail };

    static RtomProduct _productFor(StubState s, RtomProductRecord p, RtomClientInfo client, string storeConsCode) => new()
    {
        Name = p.Name,
        BarCode = p.BarCode,
        Barcode = p.BarCode,
        SapCode = p.SapCode,
        Price = p.Price,
        Discount = _discount(p, client),
        PhotoBytesString = p.PhotoBytesString,
        WarehouseAmount = p.Stock.GetValueOrDefault(storeConsCode ?? string.Empty),
        Characteristics = p.Characteristics,
        OfferName = p.OfferName,
        ExtraOfferName = p.ExtraOfferName,
        SapCodeInfo = _sapCodeInfo(p),
        Variants = (p.Variants ?? []).Select(v => new RtomProductVariant
        {
            SapCode = v.SapCode,
            Variation = v.Variation,
            WarehouseAmount = _product(s, v.SapCode)?.Stock.GetValueOrDefault(storeConsCode ?? string.Empty) ?? 0
        }).ToList()
    };

    /// <summary>
    /// Why the reserved order can't be paid by SBP in the store, or null when it can; CheckCanPaySbp
    /// answers by the same rule.
    /// </summary>
    static string _sbpError(RtomReserve reserve, string shopCode) =>
        reserve.Sum <= 0 ? "Заказ без суммы к оплате нельзя оплатить по СБП"
        : Constants.StoresCannotPaySbp.Contains(shopCode) ? "В этом магазине оплата по СБП недоступна"
        : null;

    static bool _isEmail(string email) =>
        MailAddress.TryCreate(email?.Trim(), out var address) && address.Address == email.Trim() && address.Host.Contains('.');
}

// Stand-in for the chain's API server: its in-memory state. It starts from seed.json (read with the
// same web JSON conventions the app uses) and keeps what the app sends. Partial, so a route file for a
// new area can add its own lists; a property added here or there is filled from seed.json by its name.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.RegularExpressions;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.Sessions;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Contests;
using Drarotor.RetailService.Mobile.Domain.Employee;
using Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models;
using Drarotor.RetailService.Mobile.Domain.Materials;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using Drarotor.RetailService.Mobile.Domain.News;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models;
using Drarotor.RetailService.Mobile.Domain.Promocodes;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using Drarotor.RetailService.Mobile.Domain.ShopForBonuses;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;
using Drarotor.RetailService.Mobile.Domain.VaccinationChecker;
using Drarotor.RetailService.Mobile.Domain.VideoLessons;
using Drarotor.RetailService.Mobile.Domain.WorkerTask;

namespace RetailServiceApi;

public partial class StubState
{
    // Seeded: settings, stores, employees and stored files.
    public ClientServerConfig Config { get; set; }
    public Dictionary<PlatformType, string> MinAppVersions { get; set; } = new();
    public List<StoreRecord> Stores { get; set; } = new();
    public List<EmployeeRecord> Employees { get; set; } = new();
    public List<StoredFile> Files { get; set; } = new();

    // Seeded: one list per area.
    public List<NewsInfo> News { get; set; } = new();
    public List<ContestInfo> Contests { get; set; } = new();
    public Dictionary<int, List<ContestWinner>> ContestWinners { get; set; } = new();
    public List<WorkerTaskInfo> WorkerTasks { get; set; } = new();
    public List<VideoLessonInfo> VideoLessons { get; set; } = new();
    public List<BonusCategory> BonusCategories { get; set; } = new();
    public List<BonusProduct> BonusProducts { get; set; } = new();
    public List<Material> Materials { get; set; } = new();
    public List<UinRecord> Uins { get; set; } = new();
    public StoreOrderConstantsDto OrderConstants { get; set; }
    public List<StoreOrderDto> StoreOrders { get; set; } = new();
    public List<OzonStoreOrderDto> OzonOrders { get; set; } = new();
    public decimal QuestionnaireMaxPlanExcess { get; set; }
    public List<QuestionnaireInfo> Questionnaires { get; set; } = new();
    public Dictionary<string, List<StoreFolder>> StoreFolders { get; set; } = new();
    public Dictionary<string, List<StorePhotoReport>> PhotoReports { get; set; } = new();
    public Dictionary<string, List<InventoryBookHeadItem>> Inventories { get; set; } = new();
    public Dictionary<string, List<InventorySalesReviseByTMC>> InventoryTmc { get; set; } = new();
    public Dictionary<string, ShowcaseRateTask> ShowcaseTasks { get; set; } = new();
    public Dictionary<string, PromoMaterialRateTask> PromoTasks { get; set; } = new();
    public Dictionary<int, PromoMaterialRateHint> PromoHints { get; set; } = new();
    public List<PromoMaterialRatePhotoJiraTicket> ServiceDeskTickets { get; set; } = new();
    public List<PawnTicket> PawnTickets { get; set; } = new();
    public List<PartnerRecord> Partners { get; set; } = new();
    public List<VaccinationCheckerCert> Certs { get; set; } = new();
    public List<RtomClientInfo> RtomClients { get; set; } = new();
    public List<RtomProductRecord> RtomProducts { get; set; } = new();
    public Dictionary<string, List<string>> RtomHistory { get; set; } = new();
    public List<RtomReserve> RtomReserves { get; set; } = new();

    // Kept while running only (fields are not read from seed.json).
    public readonly Dictionary<string, int> Tokens = new();
    public readonly List<SentCode> Codes = new();
    public readonly Dictionary<string, string> PasswordResets = new();
    public readonly Dictionary<Guid, Session> Sessions = new();
    public readonly List<SbpPayment> Payments = new();
    public readonly List<object> Inbox = new();
    int _lastId = 100000;

    /// <summary>
    /// Dates in seed.json are written as of its "seedDate" and moved by the days passed since, so that
    /// deadlines, "this month" and today's inventory book stay current.
    /// </summary>
    public static StubState Load(string path)
    {
        var json = System.IO.File.ReadAllText(path);
        var seedDate = JsonDocument.Parse(json).RootElement.GetProperty("seedDate").GetDateTime();
        var days = (DateTime.Today - seedDate).Days;
        json = Regex.Replace(json, @"\d{4}-\d{2}-\d{2}(?=T)", m => DateTime.Parse(m.Value, CultureInfo.InvariantCulture).AddDays(days).ToString("yyyy-MM-dd"));
        return JsonSerializer.Deserialize<StubState>(json, new JsonSerializerOptions(JsonSerializerDefaults.Web) { PropertyNameCaseInsensitive = false });
    }

    public int NextId() => ++_lastId;

    public EmployeeRecord EmployeeByToken(string authorization)
    {
        var token = authorization?.Split(' ', 2).LastOrDefault();
        return token != null && Tokens.TryGetValue(token, out var id) ? Employees.FirstOrDefault(e => e.Profile.Id == id) : null;
    }

    public EmployeeRecord EmployeeByPhone(string phone)
    {
        var normalized = phone.GetNormalizePhone();
        return normalized == null ? null : Employees.FirstOrDefault(e => e.Profile.Phone.GetNormalizePhone() == normalized);
    }

    public StoreRecord Store(string consCode) => Stores.FirstOrDefault(s => s.ConsCode == consCode);

    public Material MaterialBySapCode(string sapCode) =>
        Materials.FirstOrDefault(m => m.SapCode.TrimStart('0') == sapCode?.Trim().TrimStart('0'));

    public StoredFile AddFile(string name, byte[] bytes)
    {
        var file = new StoredFile { Id = NextId(), Name = name, Created = DateTime.Now, Bytes = bytes };
        Files.Add(file);
        return file;
    }

    public StoredFile GetFile(int? id) => Files.FirstOrDefault(f => f.Id == id);

    /// <summary>
    /// The SMS gateway: makes a 4-digit code for the phone, prints it on the console and answers with
    /// the request's Guid; a second request for the same phone within a minute is refused.
    /// </summary>
    public MobileIdAuthorizeCode SendCode(string phone, string purpose)
    {
        var result = new MobileIdAuthorizeCode();
        var normalized = phone.GetNormalizePhone();
        if (normalized == null)
        {
            result.SetFieldError("mobilePhone", "Неверный формат номера телефона");
            return result;
        }

        var last = Codes.LastOrDefault(c => c.Phone == normalized);
        var wait = last == null ? TimeSpan.Zero : last.Sent.AddMinutes(1) - DateTime.Now;
        if (wait > TimeSpan.Zero)
        {
            result.ProhibitedBecauseNotEnoughTimePassed = true;
            result.TimeUntilNextRequestForCodeAvailable = wait;
            result.SetSummaryError($"Новый код можно запросить через {(int)wait.TotalSeconds} с.");
            result.SetFieldError("mobilePhone", $"Новый код можно запросить через {(int)wait.TotalSeconds} с.");
            return result;
        }

        var code = new SentCode
        {
            Guid = Guid.NewGuid().ToString(),
            Phone = normalized,
            Code = RandomNumberGenerator.GetInt32(0, 10000).ToString("D4"),
            Sent = DateTime.Now
        };
        Codes.Add(code);
        Console.WriteLine($"SMS to +7{normalized} ({purpose}): code {code.Code}");
        result.Guid = code.Guid;
        result.TimeUntilNextRequestForCodeAvailable = TimeSpan.FromMinutes(1);
        return result;
    }

    /// <summary>
    /// Accepts a code once: the Guid of its request, the right digits and, when given, the same phone.
    /// </summary>
    public bool TakeCode(string guid, string code, string phone = null)
    {
        var sent = Codes.FirstOrDefault(c => c.Guid == guid && !c.Used);
        if (sent == null || sent.Code != code?.Trim() || (phone != null && sent.Phone != phone.GetNormalizePhone()))
        {
            return false;
        }
        sent.Used = true;
        return true;
    }
}

public class StoreRecord
{
    public string ConsCode { get; set; }
    public int StoreId { get; set; }
    public StoreType Type { get; set; }
    public string Address { get; set; }
    public string Group { get; set; }
    public string City { get; set; }
    public string Bukrs { get; set; }
    public string Login { get; set; }
    public string Password { get; set; }
    public decimal RetailAmount { get; set; }
    public decimal PawnshopAmount { get; set; }
    public int JewelryQuantity { get; set; }
    public int TechQuantity { get; set; }
    public DateTime? BalanceRequested;
}

/// <summary>
/// The profile the app sees plus what only the server knows: SAP and computer accounts, the promo code
/// and the devices the employee has signed in on.
/// </summary>
public class EmployeeRecord
{
    public Employee Profile { get; set; }
    public string SapLogin { get; set; }
    public string SapPassword { get; set; }
    public string DomainLogin { get; set; }
    public string DomainPassword { get; set; }
    public Promocode Promocode { get; set; }
    public HashSet<string> Devices { get; set; } = new();
    public DateTime? LastActivity;
    public bool IsActive;
}

public class StoredFile
{
    public int Id { get; set; }
    public string Name { get; set; }
    public DateTime Created { get; set; }
    public byte[] Bytes { get; set; }
}

public class SentCode
{
    public string Guid;
    public string Phone;
    public string Code;
    public DateTime Sent;
    public bool Used;
}

public class BonusCategory : ShopCategory
{
    public int? ParentId { get; set; }
}

public class BonusProduct : ShopProduct
{
    public int CategoryId { get; set; }
}

/// <summary>
/// One marked piece: its UIN, the product, the store holding it, and the supplier weight once assigned.
/// </summary>
public class UinRecord
{
    public string Uin { get; set; }
    public string SapCode { get; set; }
    public string StoreConsCode { get; set; }
    public bool Sold { get; set; }
    public string ProviderBarCode { get; set; }
    public decimal? ProviderWeight { get; set; }
}

public class StoreFolder
{
    public string Name { get; set; }
    public DateTime Created { get; set; }
    public List<StoreFileRecord> Files { get; set; } = new();
}

public class StoreFileRecord
{
    public string Name { get; set; }
    public DateTime Date { get; set; }
    public int FileId { get; set; }
}

/// <summary>
/// A pledge ticket (ZB) with its pledged items (PZ).
/// </summary>
public class PawnTicket
{
    public string ZbCode { get; set; }
    public string StoreConsCode { get; set; }
    public List<PawnPzForPhotoFromSapPzInfo> Items { get; set; } = new();
}

public class PartnerRecord
{
    public string PartnerFullCode { get; set; }
    public string PartnerCode { get; set; }
    public string FullName { get; set; }
    public string BusinessCode { get; set; }
    public string Phone { get; set; }
    public List<PartnerDocumentFile> Documents { get; set; } = new();
}

/// <summary>
/// A loyalty-system product with its stock per store (StoreConsCode → pieces).
/// </summary>
public class RtomProductRecord : RtomProduct
{
    public Dictionary<string, int> Stock { get; set; } = new();
}

/// <summary>
/// A reserved order waiting at the cash desk: its sum, products and, for marked products, the UINs sent.
/// </summary>
public class RtomReserve
{
    public string ReserveId { get; set; }
    public string ClientId { get; set; }
    public decimal Sum { get; set; }
    public List<string> SapCodes { get; set; } = new();
    public Dictionary<string, string> Uins { get; set; } = new();
}

public class SbpPayment
{
    public int Id;
    public string PaymentNum;
    public decimal Sum;
    public string Email;
    public bool Paid;
}

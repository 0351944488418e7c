/*
 * Holds application-wide read-only values: date formats, role title strings, bundled image paths,
 * validation lists, and dictionaries that map enum values to display labels. PrimitiveExtensions
 * reads DateFormat and DateTimeFormat, and CommonExtensions.ToBase64String falls back to NoImage,
 * so editing those values changes their output everywhere. The contest dictionaries share the same
 * ten ContestType keys and together give each contest type its label, unit and allowed spreads.
 * The fields are static readonly, which fixes only the references; the contents of the arrays and
 * dictionaries stay writable and are shared by every caller.
 */
namespace Drarotor.RetailService.Common.Domain
{
    using System.Collections.Generic;
    using Contests;
    using Employees;

    public static class Constants
    {
        /// <summary>
        /// Used by ToDateString: a two-digit day, a two-digit month and a four-digit year,
        /// separated by dots and zero-padded.
        /// </summary>
        public static readonly string DateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Used by ToDateTimeString: DateFormat followed by a 24-hour HH:mm time.
        /// </summary>
        public static readonly string DateTimeFormat = "dd.MM.yyyy HH:mm";

        /// <summary>
        /// Every code in StoresCannotPaySbp begins with this character.
        /// </summary>
        public static readonly string StorePrefix = "4";

        /// <summary>
        /// If this is passed to ToShortText, a longer text comes back as 103 characters, because
        /// three dots are added after the cut.
        /// </summary>
        public static readonly int ShortDescriptionLenght = 100;

        public static readonly string StoreDirector = "Директор магазина";

        /// <summary>
        /// Unlike the single-string role fields around it, this holds two titles, so a check
        /// against it needs a membership test rather than equality.
        /// </summary>
        public static readonly string[] StoreGroupDirectorTypes =
            {
                "Директор группы магазинов", "Директор филиала"
            };

        public static readonly string TerritorialDirection = "Территориальный директор";

        public static readonly string RetailDirector = "Директор федеральной розничной сети";

        public static readonly string OfficeEmployee = "Сотрудник офиса";

        /// <summary>
        /// These paths are relative to the static content root of the Mobile.Components library.
        /// NoImage is also what ToBase64String returns for null or empty bytes.
        /// </summary>
        public static readonly string NoImage = "_content/Drarotor.RetailService.Mobile.Components/images/noimage.png";

        public static readonly string NoImageBlack =
            "_content/Drarotor.RetailService.Mobile.Components/images/noimage_black.png";

        public static readonly string DocImage = "_content/Drarotor.RetailService.Mobile.Components/images/docimage.png";

        public static readonly string VideoLessonPreviewName = "retail_video_lesson_preview.png";

        public static readonly int UinLength = 16;

        /// <summary>
        /// The eight values are strings, so a lookup must use text such as "585", not the number
        /// 585.
        /// </summary>
        public static readonly string[] GoldProbes = { "375", "500", "583", "585", "750", "850", "900", "958" };

        public static readonly decimal WeightAllowedDeviation = 0.25M;

        /// <summary>
        /// This is the same code as the "R007" key in EntitiesTypes.
        /// </summary>
        public static readonly string RetailShopCode = "R007";

        /// <summary>
        /// The entries are lowercase and have no leading dot, while FileUploadModel.GetExtension
        /// returns values like ".jpg", so the dot must be dropped before comparing.
        /// </summary>
        public static readonly string[] AllowedFileExtension = new[]
                                                                   {
                                                                       "bmp",
                                                                       "jpeg",
                                                                       "jpg",
                                                                       "png",
                                                                       "tiff"
                                                                   };

        /// <summary>
        /// A single-element array, so a membership test against it accepts RetailEmployee alone.
        /// </summary>
        public static readonly EmployeeGroupType[] EmployeeRolesToCheckTimeSheetTable = new[]
        {
            EmployeeGroupType.RetailEmployee,
        };

        /// <summary>
        /// Covers all three units that ContestTypeUnitTypes uses, so chaining the two lookups
        /// always finds a label; for example, SalesRevenuePlan gives Percent, which gives "%".
        /// </summary>
        public static readonly Dictionary<ContestUnitType, string> ContestUnitTypes =
            new Dictionary<ContestUnitType, string>
                {
                    { ContestUnitType.Rub, "Руб." },
                    { ContestUnitType.Piece, "Шт." },
                    { ContestUnitType.Percent, "%" }
                };

        public static readonly Dictionary<ContestSpreadType, string> ContestSpreadTypes =
            new Dictionary<ContestSpreadType, string>
                {
                    { ContestSpreadType.Personal, "Сотрудник" },
                    { ContestSpreadType.Store, "Объект" }
                };

        public static readonly Dictionary<ContestWinnerSelectionType, string> ContestWinnerSelectionTypes =
            new Dictionary<ContestWinnerSelectionType, string>
                {
                    { ContestWinnerSelectionType.Best, "Лучшие" },
                    { ContestWinnerSelectionType.Threshold, "Порог" },
                    { ContestWinnerSelectionType.ThresholdWithLimit, "Порог с ограниченнием" }
                };

        /// <summary>
        /// ContestTypeUnitTypes and ContestTypeSpreadTypes hold the same ten keys as this
        /// dictionary. A new ContestType therefore needs an entry in all three, or their indexers
        /// throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<ContestType, string> ContestTypes =
            new Dictionary<ContestType, string>
                {
                    { ContestType.SalesCount, "Кол-во проданных товаров" },
                    { ContestType.SalesSum, "Сумма продаж" },
                    { ContestType.SalesOnCreditCount, "Кол-во продаж в кредит" },
                    { ContestType.SalesOnCreditSum, "Сумма продаж в кредит" },
                    { ContestType.RedemptionSumVV, "Суммы выкупов ВВ" },
                    { ContestType.RedemptionCountVV, "Кол-во выкупов ВВ" },
                    { ContestType.MaxSum, "Максимальная сумма в чеке" },
                    { ContestType.SalesRevenuePlan, "Выполнение плана продаж" },
                    { ContestType.ShareVVRevenuePlan, "Выполнение плана ВВ" },
                    { ContestType.SalesShareOFLoansChecksPlan, "Выполнение плана по продажам в кредит" }
                };

        /// <summary>
        /// Count types map to Piece, sum types and MaxSum map to Rub, and the three plan-execution
        /// types map to Percent.
        /// </summary>
        public static readonly Dictionary<ContestType, ContestUnitType> ContestTypeUnitTypes =
            new Dictionary<ContestType, ContestUnitType>
                {
                    { ContestType.SalesCount, ContestUnitType.Piece },
                    { ContestType.SalesSum, ContestUnitType.Rub },
                    { ContestType.SalesOnCreditCount, ContestUnitType.Piece },
                    { ContestType.SalesOnCreditSum, ContestUnitType.Rub },
                    { ContestType.RedemptionSumVV, ContestUnitType.Rub },
                    { ContestType.RedemptionCountVV, ContestUnitType.Piece },
                    { ContestType.MaxSum, ContestUnitType.Rub },
                    { ContestType.SalesRevenuePlan, ContestUnitType.Percent },
                    { ContestType.ShareVVRevenuePlan, ContestUnitType.Percent },
                    { ContestType.SalesShareOFLoansChecksPlan, ContestUnitType.Percent }
                };

        /// <summary>
        /// Seven types allow both Personal and Store. The three Percent-unit plan types allow Store
        /// only, so for them only store-level spreading is listed.
        /// </summary>
        public static readonly
            Dictionary<ContestType, ContestSpreadType[]> ContestTypeSpreadTypes = new Dictionary<ContestType, ContestSpreadType[]>
                {
                    {
                        ContestType.SalesCount,
                        new[] { ContestSpreadType.Personal, ContestSpreadType.Store }
                    },
                    {
                        ContestType.SalesSum,
                        new[] { ContestSpreadType.Personal, ContestSpreadType.Store }
                    },
                    {
                        ContestType.SalesOnCreditCount,
                        new[] { ContestSpreadType.Personal, ContestSpreadType.Store }
                    },
                    {
                        ContestType.SalesOnCreditSum,
                        new[] { ContestSpreadType.Personal, ContestSpreadType.Store }
                    },
                    {
                        ContestType.RedemptionSumVV,
                        new[] { ContestSpreadType.Personal, ContestSpreadType.Store }
                    },
                    {
                        ContestType.RedemptionCountVV,
                        new[] { ContestSpreadType.Personal, ContestSpreadType.Store }
                    },
                    {
                        ContestType.MaxSum,
                        new[] { ContestSpreadType.Personal, ContestSpreadType.Store }
                    },
                    {
                        ContestType.SalesRevenuePlan,
                        new[] { ContestSpreadType.Store }
                    },
                    {
                        ContestType.ShareVVRevenuePlan,
                        new[] { ContestSpreadType.Store }
                    },
                    {
                        ContestType.SalesShareOFLoansChecksPlan,
                        new[] { ContestSpreadType.Store }
                    }
                };

        /// <summary>
        /// None carries the same label as ContestStateType.None and WorkerTaskStatusType.All,
        /// acting as the catch-all entry.
        /// </summary>
        public static readonly Dictionary<ContestStatusType, string> ContestStatusTypes =
            new Dictionary<ContestStatusType, string>
                {
                    { ContestStatusType.None, "Все" },
                    { ContestStatusType.Active, "Активные" },
                    { ContestStatusType.Completed, "Завершенные" }
                };

        /// <summary>
        /// Has five states, against two in ContestStatusTypes; the two enums are separate and are
        /// not mapped to each other here.
        /// </summary>
        public static readonly Dictionary<ContestStateType, string> ContestStateTypes =
            new Dictionary<ContestStateType, string>
                {
                    { ContestStateType.None, "Все" },
                    { ContestStateType.ActiveCurrent, "Активный" },
                    { ContestStateType.ActiveComing, "Предстоящий" },
                    { ContestStateType.Archive, "Прошедший" },
                    { ContestStateType.OnModeration, "На модерации" }
                };

        /// <summary>
        /// Keyed by the enum nested in WorkerTask, whose catch-all member is All rather than None.
        /// </summary>
        public static readonly Dictionary<WorkerTask.WorkerTaskStatusType, string> WorkerTaskStatusTypes =
            new Dictionary<WorkerTask.WorkerTaskStatusType, string>
                {
                    { WorkerTask.WorkerTaskStatusType.All, "Все" },
                    { WorkerTask.WorkerTaskStatusType.Active, "Активные" },
                    { WorkerTask.WorkerTaskStatusType.Overdue, "Просроченные" },
                    { WorkerTask.WorkerTaskStatusType.Completed, "Выполненные" },
                };


        public static readonly Dictionary<PlatformType, string> PlatformTypes =
            new Dictionary<PlatformType, string>
                {
                    { PlatformType.Android, "Android" },
                    { PlatformType.iOS, "iOS" }
                };

        public static readonly Dictionary<StoreType, string> StoreTypes =
            new Dictionary<StoreType, string>
                {
                    { StoreType.Pawn, "Ломбард" },
                    { StoreType.Retail, "Розница" }
                };

        public static readonly Dictionary<GenderType, string> GenderTypes =
            new Dictionary<GenderType, string>
                {
                    { GenderType.Female, "Женский" },
                    { GenderType.Male, "Мужской" }
                };

        /// <summary>
        /// The keys are string codes, and R007 matches RetailShopCode. Reading an absent code
        /// through the indexer throws, while TryGetValue does not.
        /// </summary>
        public static readonly Dictionary<string, string> EntitiesTypes =
            new Dictionary<string, string>
                {
                    { "L002", "NDL" },
                    { "L003", "ACC" },
                    { "R007", "ORO" }
                };

        /// <summary>
        /// Eleven four-character store codes, each starting with StorePrefix. List.Contains
        /// compares exact strings, so a code must be passed in this same form, with no padding or
        /// other prefix.
        /// </summary>
        public static readonly List<string> StoresCannotPaySbp = new()
                                                               {
                                                                   "4377", "4060", "4358", "4052", "4023", "4364",
                                                                   "4433", "4464", "4417", "4370", "4463"
                                                               };
    }
}

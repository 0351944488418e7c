/*
 * Static lookup tables for display text: one maps each listed partner document type to its Russian
 * name, the other maps business-unit code strings to organization names. Both are single shared
 * mutable dictionaries, so a caller that adds or removes entries changes them for every other
 * caller.
 */
using System.Collections.Generic;

using Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models;

namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Constants
{
    /// <summary>
    /// Reading a key absent from either table through the indexer throws KeyNotFoundException;
    /// TryGetValue avoids that, for example for an enum value that has no entry here.
    /// </summary>
    public static class LPDConstants
    {
        /// <summary>
        /// Словарь доступных типов файлов и их названий
        /// </summary>
        public static Dictionary<LombardPartnerDocumentType, string> LombardPartnerDocumentsType { get; } = new Dictionary<LombardPartnerDocumentType, string>
        {
            { LombardPartnerDocumentType.PasportRF, "Паспорт гражданина РФ" },
            { LombardPartnerDocumentType.Zagranpas, "Заграничный паспорт гражданина РФ" },
            { LombardPartnerDocumentType.Voenbilet, "Военный билет военнослужащего" },
            { LombardPartnerDocumentType.Seapasport, "Паспорт моряка" },
            { LombardPartnerDocumentType.Armyidcard, "Удостоверение личности военнослужащего" },
            { LombardPartnerDocumentType.Timeidcard, "Временное удостоверение личн. гражд. РФ" },
            { LombardPartnerDocumentType.Inostranec, "Паспорт иностранного гражданина" },
            { LombardPartnerDocumentType.VidZhit, "Вид на жительство" },
            { LombardPartnerDocumentType.Bezhenec, "Удостоверение беженца" },
            { LombardPartnerDocumentType.MigCard, "Миграционная карта" },
            { LombardPartnerDocumentType.Visa, "Виза" },
            { LombardPartnerDocumentType.CanLiving, "Разрешение на временное проживание" },
            { LombardPartnerDocumentType.CanJob, "Разрешение на работу" },
            { LombardPartnerDocumentType.Patent, "Патент" },
            { LombardPartnerDocumentType.Doverenost, "Доверенность" },
            { LombardPartnerDocumentType.DoverPasp, "Паспорт доверенного лица" },
            { LombardPartnerDocumentType.OtherDoc, "Иной документ" },
            { LombardPartnerDocumentType.SoglasieE, "Согласие клиента на ЭП" }
        };

        /// <summary>
        /// Keys are code strings such as "20", so a lookup must use that exact string; an integer
        /// or a padded code like "020" will not match.
        /// </summary>
        public static Dictionary<string, string> LombardPartnerBusinessUnits { get; } = new Dictionary<string, string>
        {
            { "20", "ООО «Пример Один»" },
            { "30", "ООО \"Пример Два\"" }
        };
    }
}

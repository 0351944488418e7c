/*
 * Document kinds numbered consecutively from 1 to 18, with no member at 0, so an unset value
 * matches none of them. The explicit numbers keep each name tied to a fixed integer.
 */
namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    public enum LombardPartnerDocumentType
    {
        PasportRF = 1,
        Zagranpas = 2,
        Voenbilet = 3,
        Seapasport = 4,
        Armyidcard = 5,
        Timeidcard = 6,
        Inostranec = 7,
        VidZhit = 8,
        Bezhenec = 9,
        MigCard = 10,
        Visa = 11,
        CanLiving = 12,
        CanJob = 13,
        Patent = 14,
        Doverenost = 15,
        DoverPasp = 16,
        OtherDoc = 17,
        SoglasieE = 18
    }
}

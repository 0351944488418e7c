/*
 * Two store kinds; Pawn is zero and therefore the default.
 */
namespace Drarotor.RetailService.Common.Domain
{
    public enum StoreType
    {
        Pawn = 0,
        Retail = 1
    }
}

/*
 * NeedWeight is 1, so MayBeNotCorrectWeight is implicitly 2.
 */
namespace Drarotor.RetailService.Mobile.Domain.MaterialUinAssign
{
    public enum MaterialUinSapOperation { NeedWeight = 1, MayBeNotCorrectWeight }
}

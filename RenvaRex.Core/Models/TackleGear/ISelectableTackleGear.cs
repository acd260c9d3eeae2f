/*
 * Describes tackle gear that is also selectable, adding a settable Description to the ITackleGear
 * members.
 */
namespace RenvaRex.Core.Models.TackleGear;

public interface ISelectableTackleGear : ISelectableEntity, ITackleGear
{
    string Description { get; set; }
}

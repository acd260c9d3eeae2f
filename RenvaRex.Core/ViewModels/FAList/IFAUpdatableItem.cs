/*
 * A single parameterless Update call for items that support being updated.
 */
namespace RenvaRex.Core.ViewModels.FAList;

public interface IFAUpdatableItem
{
    void Update();
}

using RenvaRex.Core.Models.TackleGear;

namespace RenvaRex.Core.ViewModels.TackleGear;

/// <summary>
/// The gear already chosen when a tackle box picker opens.
/// </summary>
public interface ISelectedItemsParameters
{
    IReadOnlyList<GearSummary> SelectedEntities { get; }
}

/*
 * Exposes a loading flag and an async add-or-edit of a gear setup, chosen by isEdition.
 */
namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

using RenvaRex.Core.Models.TackleGear;

public interface ITackleGearSetupHelper
{
	bool IsLoading { get; }

	Task<bool> AddEditGearSetup(TackleGearSetup gearSetup, bool isEdition, CancellationToken cancellationToken);
}

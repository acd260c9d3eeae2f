/*
 * Holds the gear setup being created or edited, plus its state data, and persists both through an
 * MvvmCross bundle.
 */
namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

using RenvaRex.Core.Models.TackleGear;
using MvvmCross.ViewModels;

public interface ITackleGearSetupState
{
	TackleGearSetupState.StateData State { get; }

	TackleGearSetup GearSetup { get; }

	void StartNewGearSetup();

	void EditGearSetup(TackleGearSetup gearSetup);

	void SaveToBundle(IMvxBundle bundle);

	/// <summary>
	/// Takes a bundle key and serialized text, the pair a saved bundle would hold.
	/// </summary>
	void ReloadFromBundleIfNeeded(string bundleKey, string serializedParameter);
}

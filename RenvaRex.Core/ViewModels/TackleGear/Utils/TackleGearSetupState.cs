/*
 * Holds the setup being created or edited, together with an editing flag. The state can be written
 * to a view model bundle as JSON under a fixed key and read back after the view model is
 * recreated.
 */
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using MvvmCross.ViewModels;
using System;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils
{
    public class TackleGearSetupState : ITackleGearSetupState
    {
        private readonly IJsonService _jsonService;

        public const string SETUP_STATE_BUNDLE_KEY = "TackleGearSetupState";

        public class StateData
        {
            public TackleGearSetup GearSetup { get; set; }
            public bool IsEditing { get; set; }
        }

        public StateData State { get; set; }
        public TackleGearSetup GearSetup => State?.GearSetup;

        public TackleGearSetupState(IJsonService jsonService)
        {
            _jsonService = jsonService;
        }

        public void StartNewGearSetup()
        {
            State = new StateData { GearSetup = new TackleGearSetup { Id = GuidHelpers.ToStringID(Guid.NewGuid()) } };
        }

        public void EditGearSetup(TackleGearSetup gearSetup)
        {
            // Works on a clone, so changes stay off the passed setup until they are saved.
            State = new StateData { GearSetup = gearSetup.Clone(), IsEditing = true };
        }

        public void SaveToBundle(IMvxBundle bundle)
        {
            bundle.Data[SETUP_STATE_BUNDLE_KEY] = _jsonService.SerializeObject(State);
        }

        /// <summary>
        /// Restores only for this state's key and only when nothing is in memory yet, so live state
        /// is never overwritten by the bundle.
        /// </summary>
        public void ReloadFromBundleIfNeeded(string bundleKey, string serializedParameter)
        {
            if (bundleKey == SETUP_STATE_BUNDLE_KEY && State == null)
                State = _jsonService.DeserializeObject<StateData>(serializedParameter);
        }
    }
}

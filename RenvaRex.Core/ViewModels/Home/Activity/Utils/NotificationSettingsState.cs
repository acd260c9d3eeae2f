/*
 * Holds a notification settings model and carries it across bundle save and restore as JSON under
 * a fixed key. CreateState sets it directly, while ReloadFromBundleIfNeeded rebuilds it from a
 * serialized bundle value only when nothing is held yet.
 */
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Services;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils
{
    public class NotificationSettingsState : INotificationSettingsState
    {
        public const string BUNDLE_KEY = "NotificationSettingsState";
        private readonly IPreferences _preferences;
        private readonly IJsonService _jsonService;
        private readonly ILog _log;

        public NotificationSettingsState(IPreferences preferences, IJsonService jsonService, ILog log)
        {
            _preferences = preferences;
            _jsonService = jsonService;
            _log = log;
        }

        public INotificationSettingsModel NotificationSettings
        {
            // Null until CreateState or a restore from the bundle has supplied a state.
            get => State?.NotificationSettings;
        }

        public class StateData
        {
            public INotificationSettingsModel NotificationSettings { get; set; }
        }

        public StateData State { get; set; }

        public void CreateState(INotificationSettingsModel notificationSettings)
        {
            State = new StateData
            {
                NotificationSettings = notificationSettings
            };
        }

        public void ReloadFromBundleIfNeeded(string bundleKey, string serializedParameter)
        {
            // Values under other bundle keys are ignored, and a restore here never replaces a
            // state that is already held.
            if (bundleKey == BUNDLE_KEY && State == null)
            {
                State = _jsonService.DeserializeObject<StateData>(serializedParameter);

                if(State == null)
                {
                    _log.Error($"{nameof(NotificationSettingsState)} reloading from bundle end up on null State");
                }
            }
        }

        public void SaveToBundle(IMvxBundle bundle)
        {
            // Writes the serialized State under BUNDLE_KEY, where ReloadFromBundleIfNeeded reads
            // it back.
            bundle.Data[BUNDLE_KEY] = _jsonService.SerializeObject(State);
        }
    }
}

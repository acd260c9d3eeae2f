using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.ViewModels;


namespace RenvaRex.Core.ViewModels.MyProfile
{
    /// <summary>
    /// Page that allows the user to adjust video settings
    /// </summary>
    public class VideoSettingsViewModel : BaseViewModel, IMvxViewModelResult<BooleanResult>
    {
        public VideoSettingsViewModel(ICoreServices coreServices) : base(coreServices)
        {
            ViewName = Strings.VideoSettings;

            ChangeVideoAutoplaySettingsCommand = new FAMvxAsyncCommand(ChangeVideoAutoplaySettings);
        }

        /// <summary>
        /// Property for all registered users angler details
        /// </summary>
        public IPreferencesModel UserPreferences
        {
            // Reads and writes the shared Preferences object, so edits here apply directly rather
            // than to a copy.
            get => Preferences.UserPreferences;
            set
            {
                Preferences.UserPreferences = value;
                RaisePropertyChanged(() => UserPreferences);
            }
        }

        /// <summary>
        /// Returned on close to report whether anything changed. It is never reset to false once
        /// set.
        /// </summary>
        private bool _isDirty;

        /// <summary>
        /// Property used to reflect if the angler wants videos to autoplay with sound on
        /// </summary>
        public bool VideoSoundOnFeed
        {
            // Any value other than VideoSound.On reads as off.
            get => UserPreferences.VideoSoundOnFeed.Id == VideoSound.On;
            set
            {
                var userPreferences = UserPreferences;
                userPreferences.VideoSoundOnFeed = value ? new IdDescription<VideoSound> { Id = VideoSound.On, Description = Strings.On } : new IdDescription<VideoSound> { Id = VideoSound.Off, Description = Strings.Off };
                UserPreferences = userPreferences;
                // Any assignment marks the page dirty, even one that repeats the current value.
                _isDirty = true;
            }
        }

        /// <summary>
        /// Command that navigates the user to list of options for autoplay video
        /// </summary>
        public IMvxCommand ChangeVideoAutoplaySettingsCommand { get; }

        /// <summary>
        /// Versions of this base are required for platforms supporting the ViewModel -> View -> Activity paradigm (e.g. Android, iOS)
        /// </summary>
        public TaskCompletionSource<object>? CloseCompletionSource { get; set; }

        public async Task ChangeVideoAutoplaySettings()
        {
            // Captured before navigating so the returned choice can be compared with it.
            // VideoAutoplay must be non-null here.
            var oldSelected = UserPreferences.VideoAutoplay!.Id;

            var preferenceUnitModel = new PreferenceUnitModel
            {
                OptionsList = typeof(VideoAutoplay).ToPreferencesList(selectedValueId: (int?)oldSelected, true, true),
                UseStyleRightCheckbox = true,
                FormTitle = Strings.Autoplay
            };

            var result = await NavigationService.Navigate<PreferenceUnitViewModel, PreferenceUnitModel, List<PreferenceOption>>(preferenceUnitModel);
            // A null result leaves the settings untouched.
            if (result != null)
            {
                // Only the first selected option is used. An empty list yields null and changes
                // nothing.
                var dbSearchRadiusTemp = result.ToIDDescriptionList()?.FirstOrDefault();
                if (dbSearchRadiusTemp != null)
                {
                    var userPreferences = UserPreferences;
                    userPreferences.VideoAutoplay = new()
                    {
                        Id = (VideoAutoplay)dbSearchRadiusTemp.Id,
                        Description = dbSearchRadiusTemp.Description
                    };

                    UserPreferences = userPreferences;

                    // Picking the option that was already selected does not mark the page dirty.
                    if (oldSelected != UserPreferences.VideoAutoplay.Id)
                    {
                        _isDirty = true;
                    }
                }
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Completes the caller's task only once, with the dirty flag as the result.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            {
                // set the complete with the data result (or use SetCanceled())
                CloseCompletionSource?.TrySetResult(new BooleanResult(_isDirty));
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}

/*
 * Backs the edit-profile screen. It loads the signed-in user's profile once, exposes its fields
 * for binding, lets the user change single fields through pickers and other screens, and then
 * checks and posts the result. UserProfile is the shared model: most change handlers write into it
 * directly and raise the matching display property. Names are held in validatable objects until
 * Save. Images are held as pending items with an edit status until Save. Validate reports the
 * first input problem through an alert and returns false. Save posts whatever is held, and
 * verification messages update email and phone while the view is shown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.Utilities.Validation.Rules;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.AccountVerification;
using RenvaRex.Core.ViewModels.AccountVerification.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.FishingRegion;
using RenvaRex.Core.ViewModels.Home.Activity;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Login;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using static RenvaRex.Core.ViewModels.AccountVerification.Utils.VerificationMessage;

namespace RenvaRex.Core.ViewModels.MyProfile
{
    public class EditProfileTabViewModel : BaseViewModel
    {
        /// <summary>
        /// Records what Save must do with an image. Changed uploads the pending item, Deleted calls
        /// the delete service, and Unchanged does nothing. Each status returns to Unchanged once
        /// Save has handled it.
        /// </summary>
        private enum ImageEditStatus
        {
            Changed,
            Unchanged,
            Deleted
        }
        /// <summary>
        /// A stored skill level with this id counts as "no level chosen", so ChangeSkillLevel
        /// preselects nothing for it.
        /// </summary>
        private const int SKILL_LEVEL_NOT_SET = 1;

        private readonly IMediaOutbox _mediaOutboxService;
        private readonly IUserService _userService;
        private readonly ILocationService _locationService;
        private MvxSubscriptionToken _verificationMessageToken;
        private IMailCheckerHelper _mailCheckerHelper;
        /// <summary>
        /// The email as loaded from the server. Validate runs the mail checker only when the
        /// current email differs from this value.
        /// </summary>
        private string _originalEmail;
        private Media _coverImageMediaItem;
        private Media _profileImageItem;

        /// <summary>
        /// Images picked in the media selector but not yet submitted. Save uploads them only when
        /// the matching status is Changed, then clears them.
        /// </summary>
        private Media _newCoverImageMediaItem;
        private Media _newProfileImageItem;
        /// <summary>
        /// Both statuses start as Unchanged, so a Save with no image edits touches neither image.
        /// </summary>
        private ImageEditStatus _profileImageStatus = ImageEditStatus.Unchanged;
        private ImageEditStatus _coverImageStatus = ImageEditStatus.Unchanged;
        private ValidatableObject<string> _firstName;
        private ValidatableObject<string> _lastName;
        private ValidatableObject<string> _userName;
        private IContextMenu _contextMenu;
        private IProfileValidator _profileValidator;
        private readonly ILocalityHelper _localityHelper;
        private UserProfileModel _userProfile;

        public event EventHandler DoneEditing;

        public UserProfileModel UserProfile
        {
            get => _userProfile;
            // The setter copies the names into the validatable objects and the images into the
            // bound items. It then raises change for every derived display property, because those
            // read through UserProfile and have no backing field of their own. The FirstName,
            // LastName and UserName objects must already exist, which the constructor ensures.
            // When the value is null, copying is skipped but the notifications still fire, so
            // bound text falls back to its placeholders.
            private set
            {
                _userProfile = value;

                if (value != null)
                {
                    FirstName.Value = _userProfile.FirstName;
                    LastName.Value = _userProfile.LastName;
                    UserName.Value = _userProfile.UserName;
                    ProfileImageItem = _userProfile.ProfileImage;
                    CoverImageMediaItem = _userProfile.CoverImage;
                }

                RaisePropertyChanged(() => UserProfile);
                RaisePropertyChanged(() => FirstName);
                RaisePropertyChanged(() => LastName);
                RaisePropertyChanged(() => UserName);

                RaisePropertyChanged(() => Email);
                RaisePropertyChanged(() => EmailConfirmed);
                RaisePropertyChanged(() => SkillLevel);
                RaisePropertyChanged(() => FishingMethod);
                RaisePropertyChanged(() => MobileNumber);
                RaisePropertyChanged(() => IsPhoneNumberConfirmed);
                RaisePropertyChanged(() => Gender);
                RaisePropertyChanged(() => BirthDate);
                RaisePropertyChanged(() => Country);
                RaisePropertyChanged(() => State);
                RaisePropertyChanged(() => Area);
            }
        }

        public Media CoverImageMediaItem
        {
            get => _coverImageMediaItem;
            set
            {
                _coverImageMediaItem = value;
                RaisePropertyChanged(() => CoverImageMediaItem);
            }
        }

        public Media ProfileImageItem
        {
            get => _profileImageItem;
            set
            {
                _profileImageItem = value;
                RaisePropertyChanged(() => ProfileImageItem);
            }
        }

        public ILinksViewModelComponent LinksViewModelComponent { get; }

        public ValidatableObject<string> FirstName
        {
            get => _firstName;
            set
            {
                _firstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }

        public ValidatableObject<string> LastName
        {
            get => _lastName;
            set
            {
                _lastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }

        public ValidatableObject<string> UserName
        {
            get => _userName;
            set
            {
                _userName = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        public string Email
        {
            // Reads and writes the model directly. A set before any profile is loaded is ignored
            // and raises nothing.
            get => UserProfile?.Email;
            set
            {
                if (UserProfile != null)
                {
                    UserProfile.Email = value;
                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public bool EmailConfirmed
        {
            get => UserProfile?.EmailConfirmed ?? false;
            set
            {
                if (UserProfile != null)
                {
                    UserProfile.EmailConfirmed = value;
                    RaisePropertyChanged(() => EmailConfirmed);
                }
            }
        }

        /// <summary>
        /// Each option-based display string falls back to "-" when no profile or no value is
        /// present.
        /// </summary>
        public string SkillLevel =>
            UserProfile?.SkillLevel?.ToString() ?? "-";

        public string FishingMethod =>
            UserProfile?.FishingMethod?.ToString() ?? "-";

        /// <summary>
        /// With a null or empty number, the add-number prompt text is shown instead of a number.
        /// </summary>
        public string MobileNumber =>
            string.IsNullOrEmpty(UserProfile?.PhoneNumber) ? Strings.PlusSymbolAddMobileNumber : UserProfile.PhoneNumber;

        /// <summary>
        /// True when there is no number or the number is confirmed. For example, PhoneNumber ""
        /// gives true, while a number with PhoneNumberConfirmed false gives false.
        /// </summary>
        public bool IsPhoneNumberConfirmed =>
            string.IsNullOrWhiteSpace(UserProfile?.PhoneNumber) || (UserProfile?.PhoneNumberConfirmed ?? false);

        public string Gender =>
            UserProfile?.Gender?.ToString() ?? "-";

        /// <summary>
        /// The model keeps the birth date as YYYYMMDD text. It is parsed to a date and formatted
        /// with the user's chosen date format, and the placeholder shows when any step yields null.
        /// </summary>
        public string BirthDate =>
            UserProfile?.BirthDate?.ToDateFromYYYYMMDD()?.ToDateString(Preferences.UserPreferences.DateFormat.Id) ?? Strings.BirthDate;

        /// <summary>
        /// Country, State and Area show their placeholder text when the matching part of
        /// LocationInfo is missing.
        /// </summary>
        public string Country =>
            UserProfile?.LocationInfo?.Country?.Name ?? Strings.Country;

        public string State =>
            UserProfile?.LocationInfo?.State?.Name ?? Strings.State;

        public string Area =>
            UserProfile?.LocationInfo.Area?.Name ?? Strings.Area;

        public ISuggestionsViewModelComponent SuggestionsViewModelComponent { get; }

        public EditProfileTabViewModel(
            ICoreServices coreServices,
            IUserService userService,
            IMailCheckerHelper mailCheckerHelper,
            IMediaOutbox mediaOutboxService,
            IContextMenu contextMenu,
            ILocationService locationService,
            IProfileValidator profileValidator,
            ILinksViewModelComponent linksViewModelComponent,
            ILocalityHelper localityHelper,
            ISuggestionsViewModelComponent suggestionsViewModelComponent) : base(coreServices)
        {
            _userService = userService;
            _locationService = locationService;
            _mediaOutboxService = mediaOutboxService;

            _mailCheckerHelper = mailCheckerHelper;
            _profileValidator = profileValidator;
            LinksViewModelComponent = linksViewModelComponent;
            _localityHelper = localityHelper;
            _contextMenu = contextMenu;

            UpdateCoverImageCommand = new FAMvxCommand(UpdateCoverImage);
            UpdateProfileImageCommand = new FAMvxCommand(UpdateProfileImage);
            ShowCoverImageCommand = new FAMvxCommand(ShowCoverImage);
            ShowProfileImageCommand = new FAMvxCommand(ShowProfileImage);
            ChangeEmailCommand = new FAMvxAsyncCommand(ChangeEmail);
            ChangePasswordCommand = new FAMvxAsyncCommand(ChangePassword);
            ChangeSkillLevelCommand = new FAMvxAsyncCommand(ChangeSkillLevel);
            ChangePhoneCommand = new FAMvxAsyncCommand(ChangePhone);
            ChangeGenderCommand = new FAMvxAsyncCommand(ChangeGender);
            ChangeBirthDateCommand = new FAMvxAsyncCommand(ChangeBirthDate);
            ChangeFishingRegionCommand = new FAMvxAsyncCommand(ChangeFishingRegion);
            ChangeFishingStyleCommand = new FAMvxAsyncCommand(ChangeFishingStyle);
            ChangeFishingMethodsCommand = new FAMvxAsyncCommand(ChangeFishingMethods);
            ChangeFishSpeciesCommand = new FAMvxAsyncCommand(ChangeFishSpecies);
            ChangeCountryCommand = new FAMvxAsyncCommand(ChangeCountry);
            ChangeStateCommand = new FAMvxAsyncCommand(ChangeState);
            ChangeAreaCommand = new FAMvxAsyncCommand(ChangeArea);
            GoToNotificationSettingsCommand = new FAMvxAsyncCommand(GoToNotificationSettings);
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Edit Angler - About";

            ViewName = Strings.EditProfile;
            // Must run before any profile is assigned, because the UserProfile setter writes into
            // the objects it creates.
            ConfigureValidations();

            SuggestionsViewModelComponent = suggestionsViewModelComponent;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // Drops the message subscription so verification results are no longer handled once
            // the view is gone.
            if (_verificationMessageToken != null)
            {
                Messenger.Unsubscribe<VerificationMessage>(_verificationMessageToken);
                _verificationMessageToken = null;
            }
        }

        public override async void ViewAppeared()
        {
            // Any earlier token is released first, so repeated appearances keep a single handler
            // for verification messages.
            if (_verificationMessageToken != null)
            {
                Messenger.Unsubscribe<VerificationMessage>(_verificationMessageToken);
            }

            _verificationMessageToken = Messenger.SubscribeOnMainThread<VerificationMessage>(OnVerificationMessageReceived);

            // Loads only on the first appearance. Later appearances find UserProfile set and
            // return at once.
            await EnsureInitialized();
        }

        private async Task EnsureInitialized(bool showLoadingIndicator = true)
        {
            try
            { 
                // A loaded profile is never reloaded here. Validate and Save rely on this to make
                // their calls cheap after the first load.
                if (UserProfile != null) return;

                if (showLoadingIndicator) LoadingService.ShowLoading();

                // Linked to AliveToken, so the profile request is cancelled when the view model's
                // lifetime ends.
                var userCombinedCTS = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                // Assigning here runs the setter that fills the bound fields. The profile is set
                // before the location and suggestion steps, so if one of those fails the profile
                // stays set and later calls skip those steps.
                UserProfile = await _userService.GetProfile(userCombinedCTS.Token);
                
                // UpdateSuggestions reads ProfileMedia from Preferences, so it has to be stored
                // before that call.
                Preferences.ProfileMedia = UserProfile.ProfileImage;
                _originalEmail = UserProfile.Email;
                LinksViewModelComponent.Initialize(UserProfile);

                // The region-level location serves only to seed the suggestions component with
                // coordinates.
                var location = await _locationService.GetLocationAsync(LocationRequest.Region);

                var coordinates = location.Coordinates;

                await SuggestionsViewModelComponent.Initialize(coordinates, AliveToken);
            
                UpdateSuggestions();

                // These cached flags are refreshed from the freshly loaded server profile on every
                // successful load.
                Preferences.IsAccountVerified = UserProfile.IsAccountVerified;
                Preferences.FishingRegion = UserProfile.Region;
                LoadingService.HideLoading();
            }
            catch (Exception e)
            {
                // Any failure in the sequence, a cancelled request included, hides the loader and
                // shows a general error alert. Nothing is rethrown, so Validate and Save
                // afterwards see whatever UserProfile holds.
                Log.Exception(e);
                LoadingService.HideLoading();
                // ReSharper disable once PossibleNullReferenceException
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = Strings.ProfileEditGeneralError,
                    Title = Strings.OopsExclamationMark,
                });
            }
        }


        private void UpdateSuggestions()
        {
            // Builds the signed-in user's entity from the cached Preferences rather than from
            // UserProfile, and seeds the suggestion list with it. For example, FirstName "A" and
            // LastName "B" give the description "A B".
            var anglerInfo = new FAEntity
            {
                Id = Preferences.UserId,
                Description = Preferences.FirstName + " " + Preferences.LastName,
                AccountLevel = MembershipService.Levels,
                Photo = Preferences.ProfileMedia,
                Type = EntityType.User
            };

            SuggestionsViewModelComponent.InitialSuggestionsBuilder()
                .AddFromIdentiy(anglerInfo)
                .Build();
        }

        private Task ChangeEmail()
        {
            // Only navigates. The new address comes back later as a VerificationMessage handled in
            // OnVerificationMessageReceived.
            return ExecuteProtected(async () =>
            {
                await NavigationService.Navigate<VerifyAccountEmailViewModel>();
            });
        }

        private Task ChangePhone()
        {
            // The current number is passed along so the verification screen starts with it. The
            // confirmed result also arrives by message.
            return ExecuteProtected(async () =>
            {
                await NavigationService.Navigate<VerifyAccountPhoneViewModel, VerifyAccountPhoneViewModel.Parameters>(
                    new VerifyAccountPhoneViewModel.Parameters()
                    {
                        PhoneNumber = UserProfile.PhoneNumber
                    }
                );
            });
        }

        /// <summary>
        /// Email results go through the property setters, which ignore a missing profile. SMS
        /// results write the model directly, so a missing profile throws, and the exception is only
        /// logged.
        /// </summary>
        private void OnVerificationMessageReceived(VerificationMessage msg)
        {
            try
            {
                switch (msg.Type)
                {
                    case VerificationType.Email:
                        Email = msg.Value;
                        EmailConfirmed = msg.IsConfirmed;
                        Preferences.Email = msg.Value;
                        break;

                    case VerificationType.SMS:
                        UserProfile.PhoneNumber = msg.Value;
                        UserProfile.PhoneNumberConfirmed = msg.IsConfirmed;

                        RaisePropertyChanged(() => MobileNumber);
                        RaisePropertyChanged(() => IsPhoneNumberConfirmed);

                        break;
                }

                // Recomputed after every message from the stored flags. For example, email
                // unconfirmed and phone confirmed gives true.
                Preferences.IsAccountVerified = UserProfile.EmailConfirmed || UserProfile.PhoneNumberConfirmed;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private Task ChangeFishingRegion()
        {
            return ExecuteProtected(() =>
            {
                return NavigationService.Navigate<SetRegionViewModel>();
            });
        }

        public Task ChangeFishingStyle()
        {
            return ExecuteProtected(async () =>
            {
                // A multi-select list built from the FishingStyle enum and preselected with the
                // profile's current styles.
                var fishingStylesOptions = new PreferenceUnitModel
                {
                    AllowMultipleSelections = true,
                    OptionsList = EnumHelpers.ToPreferencesList(typeof(FishingStyle))
                };
                fishingStylesOptions
                    .OptionsList
                    .SelectOptions(UserProfile.FishingStyles);

                fishingStylesOptions.FormTitle = Strings.EditFishingStyle.ToUpper();

                List<PreferenceOption> userSelection = await NavigationService
                    .Navigate<PreferenceUnitViewModel, PreferenceUnitModel, List<PreferenceOption>>(
                        fishingStylesOptions);

                // A null result means the picker closed without a selection, and the profile is
                // left untouched.
                if (userSelection != null)
                {
                    UserProfile.FishingStyles = userSelection.ToIDDescriptionList();

                    // The angler-type flags follow the new selection. For example, choosing only
                    // Saltwater sets IsFreshWaterAngler false and IsSaltWaterAngler true. The ==
                    // true comparison turns a null list into false.
                    Preferences.IsFreshWaterAngler = UserProfile.FishingStyles?.Any(s => s.Id == (int)FishingStyle.Freshwater) == true;
                    Preferences.IsSaltWaterAngler =
                        UserProfile.FishingStyles?.Any(s => s.Id == (int)FishingStyle.Saltwater) == true;
                }
            });
        }

        public Task ChangeSkillLevel()
        {
            return ExecuteProtected(async () =>
            {
                var skillLevelOptions = new PreferenceUnitModel
                {
                    AllowMultipleSelections = false,
                    OptionsList = EnumHelpers.ToPreferencesList(typeof(FishingSkillLevel))
                };

                // For example, a stored level with Id 1 becomes SelectOption(null) and nothing is
                // highlighted. Any other stored level is preselected.
                skillLevelOptions.OptionsList.SelectOption(UserProfile.SkillLevel?.Id == SKILL_LEVEL_NOT_SET ? null : UserProfile.SkillLevel);
                skillLevelOptions.FormTitle = Strings.EditSkillLevel.ToUpper();

                List<PreferenceOption> userSelection = await NavigationService
                    .Navigate<PreferenceUnitViewModel, PreferenceUnitModel, List<PreferenceOption>>(
                        skillLevelOptions);

                if (userSelection != null)
                {
                    // Single selection, so only the first chosen option is kept as the new level.
                    UserProfile.SkillLevel = userSelection.ToFirstIDDescription();

                    await RaisePropertyChanged(() => SkillLevel);
                }
            });
        }

        public async Task ChangeFishingMethods()
        {
            await ExecuteProtected(async () =>
            {
                // Options are sorted by Name, and o?.Name lets a null entry sort without throwing.
                var fishingMethodsOption = new PreferenceUnitModel
                    {
                        AllowMultipleSelections = true,
                        OptionsList = EnumHelpers.ToPreferencesList(typeof(FishingMethod), null, false, false, true)
                        .OrderBy(o => o?.Name)
                        .ToList()
                    };

                fishingMethodsOption.OptionsList.SelectOptions(UserProfile.FishingMethod);

                fishingMethodsOption.FormTitle = Strings.EditFishingMethod.ToUpper();

                List<PreferenceOption> userSelection = await NavigationService
                    .Navigate<PreferenceUnitViewModel, PreferenceUnitModel, List<PreferenceOption>>(
                        fishingMethodsOption);

                if (userSelection != null)
                {

                    // The whole list of methods is replaced by the new selection. It is not merged
                    // with the old one.
                    UserProfile.FishingMethod = userSelection.ToIDDescriptionList();

                    await RaisePropertyChanged(() => FishingMethod);
                }
            });
        }

        public Task ChangeFishSpecies()
        {
            return ExecuteProtected(async () =>
            {
                // Species are edited on the species tab of the following screen. Nothing is
                // written back into UserProfile here.
                await NavigationService
                    .Navigate<AnglerFollowingViewModel, AnglerFollowingViewModel.Parameters>(
                        new AnglerFollowingViewModel.Parameters
                        {
                            AnglerProfile = UserProfile.GetAnglerDetailModel(),
                            LandingTab = AnglerFollowingViewModel.TabTypes.Species
                        });
            });
        }

        private Task ChangeCountry()
        {
            return ExecuteProtected(async () =>
            {
                // The helper gets a getter for the current LocationInfo. A null result means no
                // choice was made. The chosen Id is converted to a string to fit the model.
                var countryInfo = await _localityHelper.SelectCountryAsync(() => UserProfile.LocationInfo);
                if (countryInfo == null) return;

                // Only Country is replaced. Any stored State and Area stay as they are.
                UserProfile.LocationInfo.Country = new LocationInfo.CountryInfo()
                {
                    Id = countryInfo.Id.ToString(),
                    Name= countryInfo.Description
                };
                await RaisePropertyChanged(() => Country);
            });
        }

        private Task ChangeState()
        {
            return ExecuteProtected(async () =>
            {
                // Same flow as ChangeCountry, but only State is replaced on the existing
                // LocationInfo.
                var stateInfo = await _localityHelper.SelectStateAsync(() => UserProfile.LocationInfo);
                if (stateInfo == null) return;

                UserProfile.LocationInfo.State = new LocationInfo.StateInfo()
                {
                    Id = stateInfo.Id.ToString(),
                    Name = stateInfo.Description
                };
                await RaisePropertyChanged(() => State);
            });
        }

        private Task ChangeArea()
        {
            return ExecuteProtected(async () =>
            {
                // Same flow again, and only Area is replaced on the existing LocationInfo.
                var areaInfo = await _localityHelper.SelectAreaAsync(() => UserProfile.LocationInfo);
                if (areaInfo == null) return;

                UserProfile.LocationInfo.Area = new LocationInfo.AreaInfo()
                {
                    Id = areaInfo.Id.ToString(),
                    Name = areaInfo.Description
                };
                await RaisePropertyChanged(() => Area);
            });
        }

        private Task GoToNotificationSettings()
        {
            return NavigationService.Navigate<NotificationSettingViewModel>();
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which is shown as an alert
        /// and returns false. It loads the profile without a loader if needed, and returns false
        /// when it still could not be loaded.
        /// </summary>
        public async Task<bool> Validate()
        {
            // ensure that the model has been initialized
            await EnsureInitialized(false);
            if (UserProfile == null) return false;
            // Runs before any of the link checks below.
            UserProfile.EnsureSocialHandlesInitialized();

            // validate website
            if (!LinksViewModelComponent.IsWebsiteUrlValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, Strings.WebsiteUrlIsNotValid);
                return false;
            }

            // validate facebook username
            if (!LinksViewModelComponent.IsFacebookUsernameValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, Strings.FacebookUserNameIsNotValid);
                return false;
            }

            // validate instagram username
            if (!LinksViewModelComponent.IsInstagramUsernameValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, Strings.InstagramUserNameIsNotValid);
                return false;
            }

            // validate Youtube username
            if (!LinksViewModelComponent.IsYoutubeUsernameValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, Strings.YouTubeUserNameIsNotValid);
                return false;
            }

            // validate Solrolin username
            if (!LinksViewModelComponent.IsSolrolinUsernameValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, Strings.SolroLinUserNameIsNotValid);
                return false;
            }

            // validate twitter username
            if (!LinksViewModelComponent.IsTwitterHandleValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, Strings.TwitterUserNameIsNotValid);
                return false;
            }

            // validate tiktok username
            if (!LinksViewModelComponent.IsTikTokUsernameValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, Strings.TikTokUserNameIsNotValid);
                return false;
            }

            // validate first name
            if (!FirstName.IsValid)
            {
                // The name messages come from the rules set up in ConfigureValidations, shown as
                // plain text.
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, FirstName.ErrorsPlain);
                return false;
            }

            // validate last name
            if (!LastName.IsValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, LastName.ErrorsPlain);
                return false;
            }

            // validate username
            if (!UserName.IsValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, UserName.ErrorsPlain);
                return false;
            }

            // validate email
            var emailValidationResult = _profileValidator.ValidateEmail(UserProfile.Email);
            // The profile validator checks the model's email, which may have been changed by a
            // verification message during this session.
            if (!emailValidationResult.IsValid)
            {
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, emailValidationResult.Message);
                return false;
            }

            //validate Date Of Birth            
            if (!string.IsNullOrEmpty(UserProfile?.BirthDate))
            {
                // The birth date is checked only when one is stored. It is parsed from its
                // YYYYMMDD text before validation.
                var birthDateValidationResult = _profileValidator
                    .ValidateBirthDate(UserProfile.BirthDate.ToDateFromYYYYMMDD().Value);

                if (!birthDateValidationResult.IsValid)
                {
                    await UserInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, birthDateValidationResult.Message);
                    return false;
                }
            }

            try
            {
                // Runs only when the email changed since load. The first tuple item replaces the
                // email. A thrown error is logged and validation still passes with the unchanged
                // email.
                if (_originalEmail != UserProfile.Email)
                {
                    var profile = UserProfile;
                    var result = await _mailCheckerHelper.CheckAsync(UserProfile.Email);
                    // correct email
                    profile.Email = result.Item1;
                }
            }
            catch
            {
                Log.Error("Error executing mail checker for " + UserProfile.Email);
            };
            return true;
        }

        public async Task ChangeBirthDate()
        {
            // When parsing yields no date, the picker opens at 1 January 1980.
            var birthDate = UserProfile.BirthDate.ToDateFromYYYYMMDD();
            birthDate ??= new DateTime(1980, 1, 1);
            // The earliest selectable date is 120 years before today. A null result means the
            // picker was dismissed, and nothing changes.
            DateTime? selectedDate = await CommonPickers.SelectDateAsync(
                Strings.BirthDate,
                selectedDate: birthDate,
                minDate: DateTime.Now.AddYears(-120));

            if (selectedDate != null)
            {
                // The chosen date is written back into the model as YYYYMMDD text.
                UserProfile.BirthDate = selectedDate.ToYYYYMMDD();
                await RaisePropertyChanged(() => BirthDate);
            }         
        }

        /// <summary>
        /// Unlike the other option pickers here, this one ignores an empty selection as well as a
        /// null one, so the stored gender is kept.
        /// </summary>
        public async Task ChangeGender()
        {
            PreferenceUnitModel fishingStylesOptions = new PreferenceUnitModel
            {
                AllowMultipleSelections = false,
                OptionsList = EnumHelpers.ToPreferencesList(typeof(Enums.Gender))
            };

            // select the current selected option
            fishingStylesOptions.OptionsList.SelectOption(UserProfile.Gender);
            fishingStylesOptions.FormTitle = Strings.EditGender.ToUpper();

            List<PreferenceOption> userSelection = await NavigationService
                .Navigate<PreferenceUnitViewModel, PreferenceUnitModel, List<PreferenceOption>>(fishingStylesOptions);

            // Check if the user selection is not empty or null
            if (userSelection != null && userSelection.Any())
            {
                UserProfile.Gender = userSelection.ToFirstIDDescription();
                await RaisePropertyChanged(() => Gender);
            }
        }

        /// <summary>
        /// Each image step resets its status to Unchanged as soon as it finishes. If a later step
        /// throws, a repeated Save does not upload or delete that image again. Images are handled
        /// before the post, so the posted model already carries the new cover and profile media.
        /// Save itself does not call Validate. The saved profile, with the account's levels, is then
        /// announced (MyProfileChangedMessage) to the screens that show the own name.
        /// </summary>
        public async Task Save(CancellationToken cancellationToken)
        {
            // ensure that the model has been initialized
            await EnsureInitialized(false);
            // Throws rather than returning, so the caller learns that nothing was saved.
            if (UserProfile == null) throw new InvalidOperationException("The profile could not be loaded.");

            // Update cover image
            if (_coverImageStatus == ImageEditStatus.Changed)
            {
                // Submitted to the media outbox under the user cover container, keyed by the
                // profile id. The model is pointed at the new media right after submission.
                await _mediaOutboxService.SubmitForUpload(_newCoverImageMediaItem, BlobContainers.UserCover, "Cover Image", EntityType.User, _userProfile.Id);

                // The chained assignment makes the model and the bound item refer to the same
                // media.
                CoverImageMediaItem = UserProfile.CoverImage = _newCoverImageMediaItem;
                _newCoverImageMediaItem = null;
                _coverImageStatus = ImageEditStatus.Unchanged;
            }
            else if (_coverImageStatus == ImageEditStatus.Deleted)
            {
                // The bound item was already cleared by DeleteCoverImage. Here the server copy and
                // the model are cleared.
                await _userService.DeleteCoverImage();
                UserProfile.CoverImage = null;
                _coverImageStatus = ImageEditStatus.Unchanged;
            }

            // Update profile image
            if (_profileImageStatus == ImageEditStatus.Changed)
            {
                await _mediaOutboxService.SubmitForUpload(_newProfileImageItem, BlobContainers.UserProfile, "Profile Image", EntityType.User, _userProfile.Id);

                ProfileImageItem = UserProfile.ProfileImage = _newProfileImageItem;
                _newProfileImageItem = null;
                _profileImageStatus = ImageEditStatus.Unchanged;
            }
            else if (_profileImageStatus == ImageEditStatus.Deleted)
            {
                await _userService.DeleteProfileImage();
                UserProfile.ProfileImage = null;
                _profileImageStatus = ImageEditStatus.Unchanged;
            }

            // Update profile model values
            UserProfile.FirstName = FirstName.Value;
            UserProfile.LastName = LastName.Value;
            UserProfile.UserName = UserName.Value;

            // Post user profile
            await _userService.PostUserProfile(UserProfile, cancellationToken);

            // update marketing dimensions
            MarketingTracker.SetUserInfo(("skill_level", UserProfile.SkillLevel?.Description));

            //Update the Preferences            
            UpdatePreferencesInstance(UserProfile);

            var myProfile = UserProfile.GetAnglerDetailModel();
            myProfile.AccountLevel = MembershipService.Levels;
            Messenger.Publish(new MyProfileChangedMessage(this, myProfile));
        }

        /// <summary>
        /// Copies the saved values into Preferences, which other code reads. UpdateSuggestions, for
        /// example, builds the user's entity from these names and from ProfileMedia.
        /// </summary>
        private void UpdatePreferencesInstance(UserProfileModel userProfile)
        {
            Preferences.FirstName = userProfile.FirstName;
            Preferences.LastName = userProfile.LastName;
            Preferences.UserName = userProfile.UserName;
            Preferences.Email = userProfile.Email;
            Preferences.ProfileMedia = userProfile.ProfileImage;
        }

        /// <summary>
        /// Waits for the server to report a different profile image, then adopts it and discards
        /// any pending profile image edit. Nothing changes when no profile is loaded or no change
        /// is seen after the retries.
        /// </summary>
        public async Task NotifyExternalLoginAdded()
        {
            UserProfileModel updatedUserProfile = await GetPossibleNewUserProfileFromServer(3);

            if (UserProfile == null || updatedUserProfile == null)
            {
                return;
            }

            _newProfileImageItem = null;
            _profileImageStatus = ImageEditStatus.Unchanged;

            ProfileImageItem = updatedUserProfile.ProfileImage;

            UserProfile.ProfileImage = updatedUserProfile.ProfileImage;
            Preferences.ProfileMedia = updatedUserProfile.ProfileImage;
        }

        private async Task<UserProfileModel> GetPossibleNewUserProfileFromServer(int retries = 3)
        {
            // NOTE: We make an assumption here that the user will upload their
            // image successfully to AWS and that their changes will be reflected on the server.
            // This is a bit naive because we'd rather rely on user settings stored locally and
            // management of sync status between those and the server. Hopefully this mechanism
            // is only temporary until we properly push those changes to the server and store an
            // SD image for the profile image of the user on the client.
            const int apiDelayMs = 3000;
            // Trace for retries 3: it waits 3 s before each of the first three fetches and not
            // before the fourth. That gives up to four fetches over about nine seconds.
            await Task.Delay(retries > 0 ? apiDelayMs : 0);

            // Stops early when the view model's lifetime has ended.
            if (AliveToken.IsCancellationRequested)
            {
                return null;
            }

            var freshProfile = await _userService.GetProfile(AliveToken);
            // A change is found by comparing MediaUri with the cached Preferences.ProfileMedia.
            // The comparison is null-safe on both sides, so null against a value counts as
            // changed.
            bool haveProfileImagesChanged = Preferences?.ProfileMedia?.MediaUri != freshProfile?.ProfileImage?.MediaUri;

            if (haveProfileImagesChanged)
            {
                return freshProfile;
            }

            if (retries > 0)
            {
                return await GetPossibleNewUserProfileFromServer(retries - 1);
            }

            return null;
        }

        public IMvxCommand UpdateCoverImageCommand { get; }
        public IMvxCommand UpdateProfileImageCommand { get; }
        public IMvxCommand ShowCoverImageCommand { get; }
        public IMvxCommand ShowProfileImageCommand { get; }
        public IMvxCommand ChangeEmailCommand { get; }
        public IMvxCommand ChangePasswordCommand { get; }
        public IMvxCommand ChangeSkillLevelCommand { get; }
        public IMvxCommand ChangePhoneCommand { get; }
        public IMvxCommand ChangeGenderCommand { get; }
        public IMvxCommand ChangeBirthDateCommand { get; }
        public IMvxCommand ChangeFishingRegionCommand { get; }
        public IMvxCommand ChangeFishingStyleCommand { get; }
        public IMvxCommand ChangeFishingMethodsCommand { get; }
        public IMvxCommand ChangeFishSpeciesCommand { get; }
        public IMvxCommand ChangeCountryCommand { get; }
        public IMvxCommand ChangeStateCommand { get; }
        public IMvxCommand ChangeAreaCommand { get; }
        public IMvxCommand GoToNotificationSettingsCommand { get; }

        /// <summary>
        /// Does nothing until a profile is loaded. With no cover, the picker opens directly.
        /// Otherwise an Edit/Delete menu is shown.
        /// </summary>
        public void UpdateCoverImage()
        {
            if (UserProfile == null)
            {
                return;
            }

            if (HasNoCoverImage())
            {
                EditCoverImage();

                return;
            }

            MenuArgs args = new MenuArgs
            {
                Items = new List<MenuItem>
                {
                    new MenuItem
                    {
                        Title = Strings.Edit,
                        Action = EditCoverImage
                    },
                    new MenuItem
                    {
                        Title = Strings.Delete,
                        Action = DeleteCoverImage
                    }
                }
            };

            _contextMenu.Show(args);
        }

        private bool HasNoCoverImage()
        {
            // Falls back to the pending item when the model has no cover, and a Deleted status
            // counts as no image.
            if (UserProfile == null) return true;
            return HasNoImage(
                UserProfile.CoverImage ?? _newCoverImageMediaItem,
                _coverImageStatus
            );
        }

        /// <summary>
        /// An async void adapter, so the edit can be assigned as a menu item Action and called
        /// directly from UpdateCoverImage.
        /// </summary>
        private async void EditCoverImage()
        {
            await EditCoverImageAsync();
        }

        private async Task EditCoverImageAsync()
        {
            // Images only, with a forced 16:9 crop after selection.
            MediaPickerOptions options = new MediaPickerOptions
            {
                AllowImages = true,
                AllowVideos = false,
                ForceEditAfterSelection = true,
                AspectRatio = new AspectRatio
                {
                    X = 16,
                    Y = 9
                }
            };

            var result = await NavigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(options);
            // Only the first returned item is used. A null or empty result leaves the current
            // cover and status as they were.
            if (result != null)
            {
                var item = result.FirstOrDefault();
                if (item != null)
                {
                    CoverImageMediaItem = item;
                    _newCoverImageMediaItem = item;
                    _coverImageStatus = ImageEditStatus.Changed;
                }
            }
        }

        /// <summary>
        /// Only marks the cover for removal. The server call happens in Save, and the bound item is
        /// cleared now so the view shows no cover.
        /// </summary>
        private void DeleteCoverImage()
        {
            CoverImageMediaItem = null;
            _coverImageStatus = ImageEditStatus.Deleted;
        }

        public void UpdateProfileImage()
        {
            if (UserProfile == null)
            {
                return;
            }

            // Same flow as UpdateCoverImage, but for the profile image.
            if (HasNoProfileImage())
            {
                EditProfileImage();

                return;
            }

            MenuArgs args = new MenuArgs
            {
                Items = new List<MenuItem>
                {
                    new MenuItem
                    {
                        Title = Strings.Edit,
                        Action = EditProfileImage
                    },
                    new MenuItem
                    {
                        Title = Strings.Delete,
                        Action = DeleteProfileImage
                    }
                }
            };

            _contextMenu.Show(args);
        }

        private void DeleteProfileImage()
        {
            ProfileImageItem = null;
            _profileImageStatus = ImageEditStatus.Deleted;
        }

        private async void EditProfileImage()
        {
            await EditProfileImageAsync();
        }

        private async Task EditProfileImageAsync()
        {
            // Same flow as the cover edit, but with a square 1:1 crop.
            MediaPickerOptions options = new MediaPickerOptions
            {
                AllowImages = true,
                AllowVideos = false,
                ForceEditAfterSelection = true,
                AspectRatio = new AspectRatio
                {
                    X = 1,
                    Y = 1
                }
            };

            var result = await NavigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(options);
            if (result != null)
            {
                var item = result.FirstOrDefault();
                if (item != null)
                {
                    ProfileImageItem = item;
                    _newProfileImageItem = item;
                    _profileImageStatus = ImageEditStatus.Changed;
                }
            }
        }

        /// <summary>
        /// Mirrors HasNoCoverImage for the profile image, but reports an image present when no
        /// profile is loaded.
        /// </summary>
        private bool HasNoProfileImage()
        {
            if (UserProfile == null) return false;
            return HasNoImage(
                UserProfile.ProfileImage ?? _newProfileImageItem,
                _profileImageStatus
            );
        }

        /// <summary>
        /// Deleted wins over a present image. For example, an image with status Deleted gives true.
        /// </summary>
        private bool HasNoImage(Media image, ImageEditStatus imageStatus)
        {
            return imageStatus == ImageEditStatus.Deleted || image == null;
        }


        public void ShowCoverImage()
        {
        }

        public void ShowProfileImage()
        {
        }

        public async Task ChangePassword()
        {
            // Opens the password screen in password-change mode. The result is not read here.
            await NavigationService.Navigate<PasswordViewModel, PasswordViewModel.Parameters>(new PasswordViewModel.Parameters()
            {
                Mode = PasswordViewModel.Mode.PasswordChange
            });
        }

        private void ConfigureValidations()
        {
            // First and last names are required and capped at 254 characters.
            FirstName = new ValidatableObject<string>()
                .AddRule(new IsNotNullOrEmptyValidationRule<string>(Strings.FirstNameIsRequired))
                .AddRule(new TextLengthValidationRule(
                    TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo,
                    254,
                    Strings.UsernameCantExceed254Characters));

            LastName = new ValidatableObject<string>()
                .AddRule(new IsNotNullOrEmptyValidationRule<string>(Strings.LastNameIsRequired))
                .AddRule(new TextLengthValidationRule(
                    TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo,
                    254,
                    Strings.UsernameCantExceed254Characters));

            // The username is required and compared by length with GreaterThan 3 and
            // LessThanOrEqualTo 30, so 4 to 30 characters. The regex allows letters, digits,
            // periods and underscores, followed only by optional trailing whitespace. For example,
            // "ab.c_1" passes, "ab c" fails the regex and "abc" fails the length rule.
            UserName = new ValidatableObject<string>()
                .AddRule(new IsNotNullOrEmptyValidationRule<string>(Strings.UsernameIsRequired))
                .AddRule(new TextLengthValidationRule(
                    TextLengthValidationRule.ComparisonOperator.GreaterThan,
                    3,
                    Strings.UsernameMustBeMoreThanThreeCharacters))
                .AddRule(new TextLengthValidationRule(
                    TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo,
                    30,
                    Strings.UsernameCantExceed30Characters))
                .AddRule(new RegexValidationRule("^[A-Za-z0-9\\._]+\\s*$",
                    Strings.UsernameCanOnlyContainsLettersNumbersOrPeriodsYouCanReplaceSpacesWithUnderscore));
        }
    }
}

/*
 * Final step of creating a page: shows the page's name and first tag, lets the user pick cover and
 * profile photos through two edit components, then creates the page on the server. The page
 * arrives in the Parameters given to Prepare, or restored from the state bundle, and Initialize
 * hands it to both photo components, so Prepare or a restore must come first. The create command
 * checks for missing photos, creates the page, publishes a Created message, submits both images
 * and opens the details screen; accepting the prompt to add a missing photo, or a failed create,
 * stops the chain.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FAPages
{
    public class FAPageCreatePhotoUploadViewModel : BaseViewModel, IMvxViewModel<FAPageCreatePhotoUploadViewModel.Parameters>
    {
        private const string BundleKey = "FAPageCreatePhotoUploadViewModelBundleKey";

        private readonly IFAPagesHelper _faPagesHelper;
        private readonly ITextFormatter _textFormatter;
        private readonly IFAPagesService _faPagesService;
        
        private FAPage _faPage;
        private Parameters _parameter;
        private readonly IRetryableService _retryable;

        enum CoverProfile
        {
            Cover,
            Profile
        }

        public ICoverPhotoEditViewModelComponent CoverPhotoEditViewModelComponent { get; private set; }
		public IProfilePhotoEditViewModelComponent ProfilePhotoEditViewModelComponent { get; private set; }

		public string PageName { get { return _faPage.Name; } }
        /// <summary>
        /// Uses only the first tag; with no tags, null is passed to the formatter.
        /// </summary>
        public string PageType { get { return _textFormatter.ToTitleCase(_faPage.Tags?.FirstOrDefault()); } }
        public IMvxAsyncCommand CreateCommand { get; }

        public FAPageCreatePhotoUploadViewModel(ICoreServices coreServices, IFAPagesHelper faPagesHelper, ITextFormatter textFormatter, IFAPagesService faPagesService,
            IRetryableService retryable, ICoverPhotoEditViewModelComponent coverPhotoEditViewModelComponent, IProfilePhotoEditViewModelComponent profilePhotoEditViewModelComponent) : 
            base(coreServices)
        {
            _faPagesHelper = faPagesHelper;
            _textFormatter = textFormatter;
            _faPagesService = faPagesService;
            _retryable = retryable;
            CoverPhotoEditViewModelComponent = coverPhotoEditViewModelComponent;
            ProfilePhotoEditViewModelComponent = profilePhotoEditViewModelComponent;

            // CanCreate always returns true, so the command is never disabled.
            CreateCommand = new FAMvxAsyncCommand(CreateAsync, CanCreate);

            // Lists the key this screen writes in SaveStateToBundle.
            BundleKeys = new List<string>() { BundleKey };
            ViewName = "Upload Profile Photos";
        }

        public void Prepare(Parameters parameter)
        {
            _parameter = parameter;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // The whole Parameters object, page included, is saved as JSON; Initialize reads the
            // page from the restored parameters.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameter);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                _parameter = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        public override Task Initialize()
        {
            // Throws a null reference if neither Prepare nor a restore has set _parameter.
            _faPage = _parameter.FAPage;
            CoverPhotoEditViewModelComponent.Initialize(_faPage, EntityType.Page, BlobContainers.FAPageCover);
			ProfilePhotoEditViewModelComponent.Initialize(_faPage, EntityType.Page, BlobContainers.FAPage);

			return base.Initialize();
        }

        bool CanCreate()
        {
            return true;
        }

        private async Task CreateAsync()
        {
            var success = await CheckImages();
            if (!success)
            {
                return;
            }

            success = await CreatePageAsync();
            if (!success)
            {
                return;
            }

            Messenger.Publish(new FAPageMessage(this, _faPage, FAPageMessageAction.Created));

            // Images are submitted only after CreatePageAsync has stored the server's id on the
            // page, and navigation waits for both submissions.
            await SubmitImageToUploadAsync();

            await GoToDetailsAsync();
        }

        private async Task<bool> CreatePageAsync()
        {
            try
            {
                // An exception escaping the retry service becomes false here; a false result from
                // the service passes through unchanged.
                return await _retryable.ExecuteApiAsync(async () =>
                {
                    var faPageId = await _faPagesService.CreateFAPage(_faPage, AliveToken);
                    // The id returned by the server is kept on the shared page object.
                    _faPage.Id = faPageId;
                    return true;
                });
            }
            catch
            {
                // Do nothing. Retryable context already displays the error
                return false;
            }
        }

        private async Task GoToDetailsAsync()
        {
            // Closes the current navigation group before opening the details screen with
            // ShowPopover set.
            await NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());
            var parameter = new FAPageDetailsViewModel.Parameters()
            {
                FAPage = _faPage,
                ShowPopover = true
            };
            await NavigationService.Navigate<FAPageDetailsViewModel, FAPageDetailsViewModel.Parameters>(parameter);
        }

        private async Task<bool> CheckImages()
        {
            // The cover is checked only when a profile photo exists, so at most one prompt appears
            // per attempt. It returns false only when the user chooses to add the photo, after
            // executing that component's ChangePhotoCommand; declining lets creation go on without
            // it.
            if (_faPage.ProfilePhoto?.LocalImageItem == null)
            {
                var wantToAdd = await WantToAddMissingImage(Strings.FAPage_MissingImage_AddProfile);
                if (wantToAdd)
                {
                    ProfilePhotoEditViewModelComponent.ChangePhotoCommand.Execute();
                    return false;
                }
            }
            else if (_faPage.CoverPhoto?.LocalImageItem == null)
            {
                var wantToAdd = await WantToAddMissingImage(Strings.FAPage_MissingImage_AddCover);
                if (wantToAdd)
                {
                    CoverPhotoEditViewModelComponent.ChangePhotoCommand.Execute();
                    return false;
                }
            }
            return true;
        }

        private async Task<bool> WantToAddMissingImage(string addButtonTitle)
        {
            return await UserInteraction.ShowConfirmCancelAsync(Strings.FAPage_MissingImage_Message, addButtonTitle, Strings.FAPage_MissingImage_NoThanks, "page_profile_placeholder");
        }

        public async Task SubmitImageToUploadAsync()
        {
            // Cover goes first, then profile, each titled with the page name plus a suffix, e.g.
            // "Bass Club" gives "Bass Club - Cover Image".
            await CoverPhotoEditViewModelComponent.SubmitImageToUploadAsync(_faPage.Name + " - Cover Image");
            await ProfilePhotoEditViewModelComponent.SubmitImageToUploadAsync(_faPage.Name + " - Profile Image");
        }

        /// <summary>
        /// Navigation parameter; it is also stored as JSON in the state bundle.
        /// </summary>
        public class Parameters
        {
            public FAPage FAPage { get; set; }
        }
    }
}

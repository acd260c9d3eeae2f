/*
 * Drives the screen for creating or editing a user's custom tackle gear item. Navigation passes in
 * a Parameters object. Prepare() builds the three validated text fields, whose callbacks write
 * each accepted value straight into Product, and Prepare(Parameters) then copies the product's
 * values into those fields. Save either creates or updates the item: validation runs first, a
 * newly picked photo is queued for upload, a TackleGearProductMessage is published, and the screen
 * closes. Delete asks for confirmation, removes the item remotely and from recent searches,
 * publishes a Deleted message, and pops back two screens. Parameters are serialized to the bundle
 * so the screen can be rebuilt later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.Utilities.Validation.Rules;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.TackleGear;
using RenvaRex.Core.ViewModels.FullScreenImageGallery;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class AddCustomTackleViewModel : BaseViewModel, IMvxViewModel<AddCustomTackleViewModel.Parameters, TackleGearProduct>
    {
        /// <summary>
        /// Navigation input: the product to show, and whether it is an existing item being edited
        /// (true) or a new one being created (false).
        /// </summary>
        public class Parameters
        {
            public TackleGearProduct Product { get; set; }
            public bool IsEditing { get; set; }
        }

        #region Init

        /// <summary>
        /// Bundle key used both by SaveStateToBundle when writing the serialized Parameters and by
        /// OnSerializedDataRestored when reading them back.
        /// </summary>
        private const string BundleKey = "AddCustomTackleViewModelBundleKey";

        #endregion

        #region fields

        private TackleGearProduct _product;

        private bool _isEditing;
        /// <summary>
        /// Set only by SelectPhoto. SubmitImageToUpload reads it, so a photo is uploaded only if
        /// the picker supplied a new one during this session.
        /// </summary>
        private bool _imageHasChanged;
        /// <summary>
        /// Kept so it can be written to the bundle, and so Prepare() can apply it again after a
        /// restore.
        /// </summary>
        private Parameters _parameters;
        private bool _isLoading;
        private Media _placeholder;

        private ValidatableObject<string> _productLine;
        private ValidatableObject<string> _modelName;
        private ValidatableObject<string> _details;
        private readonly ISearchRecentlyUsedManager _recentlyUsedManager;
        private readonly ITackleGearService _tackleGearService;
        private readonly INetworking _networkingService;
        private readonly IRetryableService _retryableService;
        private readonly IMediaOutbox _mediaOutboxService;
        private readonly IMediaLibrary _mediaLibrary;
        private readonly IMediaBlobNameResolver _mediaBlobNameResolver;
        private readonly IContextMenu _contextMenu;

        #endregion

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
        /// <summary>
        /// Shows "--" when no category has been chosen yet, so the label is never empty.
        /// </summary>
        public string CategoryText => !string.IsNullOrEmpty(Product?.Category?.Description) ? Product.Category.Description : "--";

        public IdDescription<int> Category
        {
            get => Product.Category;

            // Raises the two derived properties as well, because both read Product.Category and
            // would otherwise show stale values.
            set
            {
                Product.Category = value;
                RaisePropertyChanged(nameof(Category));
                RaisePropertyChanged(nameof(IsCategoryValid));
                RaisePropertyChanged(nameof(CategoryText));
            }
        }

        public string BrandText => !string.IsNullOrEmpty(Product?.Manufacturer?.Description) ? Product.Manufacturer.Description : "--";

        public IdDescriptionWithPhoto<string> Brand
        {
            get => Product.Manufacturer;

            // Same pattern as Category. Validity and label text both come from
            // Product.Manufacturer.
            set
            {
                Product.Manufacturer = value;
                RaisePropertyChanged(nameof(Brand));
                RaisePropertyChanged(nameof(IsBrandValid));
                RaisePropertyChanged(nameof(BrandText));
            }
        }

        public ValidatableObject<string> ProductLine
        {
            get => _productLine;
            set => SetProperty(ref _productLine, value);
        }

        public ValidatableObject<string> ModelName
        {
            get => _modelName;
            set => SetProperty(ref _modelName, value);
        }

        public ValidatableObject<string> Details
        {
            get => _details;
            set => SetProperty(ref _details, value);
        }

        /// <summary>
        /// Brand and category are required. Validate applies the same checks with
        /// IsNullOrWhiteSpace, so a description made only of spaces passes here but fails on save.
        /// </summary>
        public bool IsBrandValid => !string.IsNullOrEmpty(Product?.Manufacturer?.Description);
        public bool IsCategoryValid => !string.IsNullOrEmpty(Product?.Category?.Description);

        public bool IsEditing
        {
            get => _isEditing;
            private set => SetProperty(ref _isEditing, value);
        }

        public TackleGearProduct Product
        {
            get => _product;

            // Replacing the product changes every value derived from it. The view name follows the
            // model description, and the dependent properties are raised so bindings read them
            // again.
            set
            {
                SetProperty(ref _product, value);
                ViewName = value?.Product?.Description;
                RaisePropertyChanged(nameof(HasImage));
                RaisePropertyChanged(nameof(CoverImage));
                RaisePropertyChanged(nameof(CategoryText));
                RaisePropertyChanged(nameof(BrandText));
                RaisePropertyChanged(nameof(ModelName));
                RaisePropertyChanged(nameof(Details));
                RaisePropertyChanged(nameof(HeaderTitle));
            }
        }

        /// <summary>
        /// Stored on the product itself, not in a field of its own, so whatever is set here goes
        /// out with the create or update call.
        /// </summary>
        public Media CoverImage
        {
            get => _product.PhotoMedia;

            set
            {
                _product.PhotoMedia = value;
                RaisePropertyChanged(nameof(CoverImage));
                RaisePropertyChanged(nameof(HasImage));
            }
        }

        /// <summary>
        /// CoverImage reads Product.PhotoMedia, so this is true whenever a media object is
        /// attached, even if it has no MediaUri yet.
        /// </summary>
        public bool HasImage => CoverImage != null || Product?.PhotoMedia?.MediaUri != null;

        /// <summary>
        /// In edit mode the header is the product line the user entered. In create mode it is a
        /// fixed title.
        /// </summary>
        public string HeaderTitle => IsEditing ? Product?.ProductGroup?.Description : Strings.CreateCustomGear;

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public ITMvxInteraction FocusOnFirstEmptyInteraction { get; }

        public IMvxAsyncCommand ShowImageFullScreenCommand { get; }
        public IMvxCommand DeleteTackleGearCommand { get; }
        public IMvxCommand ChangeImageCommand { get; }
        public IMvxAsyncCommand SaveCommand { get; }
        public IMvxAsyncCommand SelectCategoryCommand { get; }
        public IMvxAsyncCommand SelectBrandCommand { get; }

        #region Init

        /// <summary>
        /// Registers BundleKey so the base class hands the saved value back through
        /// OnSerializedDataRestored.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>
        {
            BundleKey
        };

        public AddCustomTackleViewModel(ICoreServices coreServices,
                                        ITackleGearService tackleGearService,
                                        IMediaBlobNameResolver mediaBlobNameResolver,
                                        IMediaLibrary mediaLibrary,
                                        IMediaOutbox mediaOutboxService,
                                        INetworking networkingService,
                                        ISearchRecentlyUsedManager recentlyUsedManager,
                                        IRetryableService retryableService,
                                        IContextMenu contextMenu,
                                        IMvxHelper mvxHelper)
            : base(coreServices)
        {
            _tackleGearService = tackleGearService;
            _mediaBlobNameResolver = mediaBlobNameResolver;
            _mediaLibrary = mediaLibrary;
            _recentlyUsedManager = recentlyUsedManager;
            _mediaOutboxService = mediaOutboxService;
            _networkingService = networkingService;
            _retryableService = retryableService;
            _contextMenu = contextMenu;

            // Category and brand can only be picked while creating. AssignFromParameters raises
            // CanExecuteChanged because IsEditing is only known after these commands exist.
            ShowImageFullScreenCommand = new FAMvxAsyncCommand(ShowImageFullScreen);
            DeleteTackleGearCommand = new FAMvxAsyncCommand(DeleteTackleGear);
            ChangeImageCommand = new FAMvxAsyncCommand(ChangeImage);
            SelectCategoryCommand = new FAMvxAsyncCommand(SelectCategory, () => !IsEditing);
            SelectBrandCommand = new FAMvxAsyncCommand(SelectBrand, () => !IsEditing);
            SaveCommand = new FAMvxAsyncCommand(Save);
            FocusOnFirstEmptyInteraction = mvxHelper.CreateInteraction();

            // Placeholder view name. The Product setter replaces it with the model description.
            ViewName = "Custom Tackle";
        }

        /// <summary>
        /// Builds the three fields before any values go into them. AssignFromParameters reads
        /// ProductLine, ModelName and Details, so it only runs here if Parameters were already set,
        /// as they are after a restore from the bundle.
        /// </summary>
        public override void Prepare()
        {
            // Product line is required and may have at most 250 characters. Model is required with
            // at most 100. Details is optional with at most 1000. Short messages are upper-cased,
            // and the long form names the field so the message is clear in an alert.
            ProductLine = new ValidatableObject<string>(true, val => Product?.UpdateCustomProductGroup(val))
                .AddRule(new IsNotNullOrEmptyValidationRule<string>(Strings.Required.ToUpper()).WithLongValidationMessageForTarget(Strings.ProductLine))
                .AddRule(new TextLengthValidationRule(TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo,
                                                     250,
                                                     string.Format(Strings.AtTheMostXCharacters, 250).ToUpper(),
                                                     true).WithLongValidationMessageForTarget(Strings.ProductLine));
            ModelName = new ValidatableObject<string>(true, val => Product?.UpdateCustomProduct(val))
                .AddRule(new IsNotNullOrEmptyValidationRule<string>(Strings.Required.ToUpper()).WithLongValidationMessageForTarget(Strings.Model))
                .AddRule(new TextLengthValidationRule(TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo,
                                                     100,
                                                     string.Format(Strings.AtTheMostXCharacters, 100).ToUpper(),
                                                     true).WithLongValidationMessageForTarget(Strings.Model));
            // Unlike the two callbacks above, this one assigns the product description directly,
            // with no null check on Product.
            Details = new ValidatableObject<string>(true, val => Product.Description = val)
                .AddRule(new TextLengthValidationRule(TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo,
                                                     1000,
                                                     string.Format(Strings.AtTheMostXCharacters, 1000).ToUpper(),
                                                     true).WithLongValidationMessageForTarget(Strings.Details));

            if (_parameters != null)
            {
                AssignFromParameters(_parameters);
            }
        }

        /// <summary>
        /// Used when navigating normally. It relies on Prepare() having already created the text
        /// fields.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;
            AssignFromParameters(_parameters);
        }

        /// <summary>
        /// A null product throws at once, so the screen never runs without a product. Field values
        /// are seeded from the product group, the product and the description, which in turn fires
        /// their callbacks back into Product.
        /// </summary>
        private void AssignFromParameters(Parameters parameters)
        {
            IsEditing = parameters.IsEditing;
            Product = parameters.Product ?? throw new ArgumentNullException(nameof(Product));
            ProductLine.Value = Product.ProductGroup?.Description;
            ModelName.Value = Product.Product?.Description;
            Details.Value = Product.Description;
            SelectCategoryCommand.RaiseCanExecuteChanged();
            SelectBrandCommand.RaiseCanExecuteChanged();
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Only the navigation Parameters are saved. Unsaved edits survive a restore only to
            // the extent that they were written into the Product object that Parameters refers to.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        /// <summary>
        /// Validating on appearance makes error state visible for fields that are already empty or
        /// too long, before the user types anything.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            ProductLine?.Validate();
            ModelName?.Validate();
            Details?.Validate();
        }

        /// <summary>
        /// Cancels a pending CloseCompletionSource only when the view is really finishing, so a
        /// caller awaiting the result is not left waiting forever.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource.IsInProgress())
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// With no photo, the picker opens directly. With a photo, a context menu offers a new pick
        /// (Edit) or removal (Delete).
        /// </summary>
        private async Task ChangeImage()
        {
            if (!HasImage)
            {
                await SelectPhoto();
                return;
            }

            var menuArgs = new MenuArgs
            {
                Items = new List<MenuItem>
                {
                    new MenuItem { Title = Strings.Edit, Action = async () => await SelectPhoto() },
                    new MenuItem { Title = Strings.Delete, Action = DeletePhoto },
                }
            };

            _contextMenu.Show(menuArgs);
        }

        /// <summary>
        /// Clears Product.PhotoMedia but leaves _imageHasChanged unchanged, so the next save queues
        /// no upload.
        /// </summary>
        private void DeletePhoto()
        {
            CoverImage = null;
        }

        /// <summary>
        /// Images only, with an edit step forced after selection and a 16:9 crop. Only the first
        /// returned item is used. A cancelled picker (null or empty list) leaves the current photo
        /// in place.
        /// </summary>
        private async Task SelectPhoto()
        {
            var options = new MediaPickerOptions
            {
                AllowImages = true,
                AllowVideos = false,
                ForceEditAfterSelection = true,
                AspectRatio = new AspectRatio { X = 16, Y = 9 }
            };

            var image = (await NavigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(options))?.FirstOrDefault();

            if (image != null)
            {
                CoverImage = image;
                _imageHasChanged = true;
            }
        }

        /// <summary>
        /// The IsEditing flag from the navigation Parameters decides which path runs.
        /// </summary>
        private Task Save()
        {
            return !IsEditing ? CreateTackleGear() : UpdateTackleGear();
        }

        /// <summary>
        /// The loading flag is set before validation, so the spinner also shows during a failed
        /// check, and finally clears it on every path.
        /// </summary>
        public async Task CreateTackleGear()
        {
            IsLoading = true;

            try
            {
                if (await Validate())
                {
                    // Rethrow mode lets failures reach the catch blocks below, so the user gets an
                    // alert instead of a silent failure.
                    string newProductId = await _retryableService.WithOptions<string>()
                                                                 .SetErrorHandlingType(ErrorHandlingType.Rethrow)
                                                                 .Execute(async () => await _tackleGearService.CreateCustomTackleGear(Product, new CancellationToken()));

                    // A blank id means nothing was created. The screen stays open and no message
                    // is sent.
                    if (!string.IsNullOrWhiteSpace(newProductId))
                    {
                        // The new id must be on the product before the upload is queued, because
                        // SubmitImageToUpload passes it as the owning entity id.
                        Product.Product.Id = newProductId;
                        await SubmitImageToUpload();

                        Product.InUserTackleBox = true;

                        Messenger.Publish(new TackleGearProductMessage(this, Product, TackleGearOperation.Created));

                        await UserInteraction.LowPriorityAlertAsync(Strings.TackleBox_ItemAdded, AlertLength.Short);

                        // Closes with the product as the navigation result, which matches the
                        // TackleGearProduct return type of this view model.
                        await NavigationService.Close(this, Product);
                    }

                }
            }
            catch (ErrorCodeException exc)
            {
                // An ErrorCodeException carries a message for the user, so its text is shown. Any
                // other exception gets the generic message below.
                Log.Exception(exc);
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = exc.Message,
                    Title = Strings.OopsExclamationMark,
                });
            }
            catch (Exception exc)
            {
                Log.Exception(exc);
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = Strings.GeneralAppErrorMessage,
                    Title = Strings.OopsExclamationMark,
                });
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Unlike create, the loading flag is only set after validation passes. The image is queued
        /// before the update call, because the product id already exists when editing.
        /// </summary>
        public async Task UpdateTackleGear()
        {
            try
            {
                if (await Validate())
                {
                    IsLoading = true;
                    
                    await SubmitImageToUpload();

                    await _retryableService.WithOptions<bool>()
                                             .SetErrorHandlingType(ErrorHandlingType.Rethrow)
                                             .Execute(async () => await _tackleGearService.UpdateCustomTackleGear(Product, new CancellationToken()));

                    Messenger.Publish(new TackleGearProductMessage(this, Product, TackleGearOperation.Updated));

                    await UserInteraction.LowPriorityAlertAsync(Strings.TackleGear_ItemUpdated, AlertLength.Short);
                    // Closes with no result. The Updated message is how other screens learn of the
                    // change.
                    await NavigationService.Close(this);

                    // The return still runs the finally block, so IsLoading is cleared here as
                    // well.
                    return;
                }
            }
            catch (ErrorCodeException exc)
            {
                Log.Exception(exc);
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = exc.Message,
                    Title = Strings.OopsExclamationMark,
                });
            }
            catch (Exception exc)
            {
                Log.Exception(exc);
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = Strings.GeneralAppErrorMessage,
                    Title = Strings.OopsExclamationMark,
                });
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Declining the confirmation does nothing beyond the finally block. HideLoading runs in
        /// every case, whether or not ShowLoading ran.
        /// </summary>
        public async Task DeleteTackleGear()
        {
            try
            {
                if (await UserInteraction.ShowConfirmCancelAsync(Strings.DoYouWantToDeleteThisCustomGear, Strings.Delete, Strings.Cancel, null, Strings.TackleGear))
                {
                    LoadingService.ShowLoading();

                    // Deletes by product id. If this throws, the item stays in recent searches and
                    // no Deleted message is published.
                    await _tackleGearService.DeleteCustomTackleGear(Product.Product.Id);

                    // Also remove the custom tackle gear from MRU if it exists
                    _recentlyUsedManager.Remove(SearchType.TackleGearSearch,
                                                new RecentlyUsedSearch<GearSummary>
                                                {
                                                    Type = RecentType.Result,
                                                    Result = Product.ToGearSummary()
                                                });

                    await UserInteraction.LowPriorityAlertAsync(Strings.YourItemHasBeenDeleted, AlertLength.Short);

                    Messenger.Publish(new TackleGearProductMessage(this, Product, TackleGearOperation.Deleted));
                    
                    // pop to the second view down (tackle box)
                    var hint = new DeepBackPresentationHint(1);
                    await NavigationService.ChangePresentation(hint);
                }
            }
            catch (NoNetworkConnectionException)
            {
                // Network loss gets a short notice and is not logged, unlike the general failure
                // below.
                UserInteraction.LowPriorityAlert(Strings.NoNetworkMessage, AlertLength.Long);
            }
            catch (Exception exc)
            {
                Log.Exception(exc);
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = Strings.GeneralAppErrorMessage,
                    Title = Strings.OopsExclamationMark,
                });
            }
            finally
            {
                LoadingService.HideLoading();
            }
        }

        /// <summary>
        /// Queues an upload only when the picker supplied a new image that has a local file item.
        /// The upload is named after the model description and tied to the product id as a
        /// TackleGear entity.
        /// </summary>
        public async Task SubmitImageToUpload()
        {
            if (_imageHasChanged)
            {
                if (Product.PhotoMedia?.LocalImageItem != null)
                {
                    await _mediaOutboxService.SubmitForUpload(Product.PhotoMedia, BlobContainers.TackleGear, $"{Product.Product.Description} Photo", EntityType.TackleGear, Product.Product.Id);
                }
            }
        }

        /// <summary>
        /// Tapping an empty cover acts like the change-image action instead of opening an empty
        /// viewer.
        /// </summary>
        private async Task ShowImageFullScreen()
        {
            if (CoverImage == null)
            {
                ChangeImageCommand.Execute();
                return;
            }

            await NavigationService.Navigate<ImageViewerViewModel, Media>(CoverImage);
        }

        /// <summary>
        /// Opens the category list as a bottom sheet in single-pick mode. A dismissed sheet returns
        /// no category and leaves the current one unchanged.
        /// </summary>
        private async Task SelectCategory()
        {
            var parameters = new RenvaRex.Core.ViewModels.TackleGear.Parameters { ListMode = ListMode.SinglePick };
            var bundle = new MvxBundle(new Dictionary<string, string> { { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() } });
            var results = await NavigationService.Navigate<TackleGearCategoriesViewModel, RenvaRex.Core.ViewModels.TackleGear.Parameters, TackleGearCategoriesViewModel.Result>(parameters, bundle);

            if (results?.Category != null)
            {
                Category = results.Category;
            }

        }

        private async Task SelectBrand()
        {
            // A brand can only be picked after a category, because the manufacturer list below is
            // built from the chosen category's id and description.
            if(!IsCategoryValid)
            {
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = Strings.SelectCategoryFirstMessage,
                    Title = Strings.SelectCategoryFirstTitle,
                });

                return;
            }


            var parameters = new TackleGearManufacturerViewModel.Parameters { ListMode = ListMode.SinglePick, ProductBuilder = new TackleGearProductBuilder().WithCategory(Category.Id, Category.Description) };
            var bundle = new MvxBundle(new Dictionary<string, string> { { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() } });
            var results = await NavigationService.Navigate<TackleGearManufacturerViewModel, TackleGearManufacturerViewModel.Parameters, TackleGearManufacturerViewModel.Result>(parameters, bundle);

            if (results?.Brand != null)
            {
                // Only Id and Description are copied from the chosen brand into a new object, so
                // the manufacturer keeps no photo.
                Brand = new IdDescriptionWithPhoto<string>
                {
                    Id = results.Brand.Id,
                    Description = results.Brand.Description
                };
            }
        }

        /// <summary>
        /// Checks run in a fixed order: category, manufacturer, product line, model, details. Only
        /// the first failure is reported, so the user fixes one problem per save attempt.
        /// </summary>
        private async Task<bool> Validate()
        {
            if (string.IsNullOrWhiteSpace(Product?.Category?.Description))
            {
                UserInteraction.LowPriorityAlert(Strings.CategoryIsRequired, AlertLength.Long);
                return false;
            }

            if (string.IsNullOrWhiteSpace(Product?.Manufacturer?.Description))
            {
                UserInteraction.LowPriorityAlert(Strings.ManufacturerIsRequired, AlertLength.Long);
                return false;
            }

            // Several errors on one field are joined with ". " into a single alert. The focus
            // interaction is raised only for product line and model, the two required text fields.
            if (!ProductLine.ValidateAndGetLongErrors(out var productLineErrors))
            {
	            FocusOnFirstEmptyInteraction.Raise();
                UserInteraction.LowPriorityAlert(string.Join(". ", productLineErrors), AlertLength.Long);
                return false;
            }

            if (!ModelName.ValidateAndGetLongErrors(out var modelNameErrors))
            {
	            FocusOnFirstEmptyInteraction.Raise();
                UserInteraction.LowPriorityAlert(string.Join(". ", modelNameErrors), AlertLength.Long);
                return false;
            }

            // Details is optional, so it can only fail here by being longer than 1000 characters.
            // No focus request is raised for it.
            if (!Details.ValidateAndGetLongErrors(out var detailsErrors))
            {
                UserInteraction.LowPriorityAlert(string.Join(". ", detailsErrors), AlertLength.Long);
                return false;
            }
            
            return true;
        }

        #endregion
    }
}

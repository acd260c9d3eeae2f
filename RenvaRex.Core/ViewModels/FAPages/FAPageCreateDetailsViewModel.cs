/*
 * Collects a page's name, rich description, location and links, and enables Next only once all of
 * them pass validation. Name, RichDescription and Location write straight into the FAPage given to
 * Prepare. Each setter raises change notices for its label and for NextCommand so bound views
 * re-query CanExecuteNext. Initialize starts the embedded map and links components against that
 * same page and seeds suggestions with the local user. Next formats the link handles and passes
 * the same page to the page-type step. The page is also written to and read back from the saved
 * state bundle as JSON.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using RenvaRex.Core.Models.Text;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FAPages
{
	public class FAPageCreateDetailsViewModel : BaseViewModel, IMvxViewModel<FAPageCreateDetailsViewModel.Parameters>, IEmbeddedMapViewModel
	{
		private const string BundleKey = "FAPageCreateDetailsViewModelBundleKey";
		private readonly IFAPagesHelper _faPagesHelper;
		private readonly IEmbeddedMapViewModelComponent _embeddedMapViewModelComponent;
		private FAPage _faPage;
		/// <summary>
		/// Passed to the suggestions component as a coordinate during Initialize; when unset, a
		/// null coordinate is passed.
		/// </summary>
		private Point _defaultLocation;

		/// <summary>
		/// Becomes true when the page already had a location at Prepare, or whenever the Location
		/// setter runs, including with null. CanExecuteNext checks this flag rather than Location
		/// itself.
		/// </summary>
		public bool LocationSet { get; private set; }

		public Point Location
		{
			get => _faPage.Location;
			set
			{
				LocationSet = true;
				// Copies the coordinates into a new Point so the page does not hold the caller's
				// instance.
				if (value != null)
					_faPage.Location = new Point { Latitude = value.Latitude, Longitude = value.Longitude };
				else
					_faPage.Location = null;
				RaisePropertyChanged(() => Location);
				RaisePropertyChanged(() => ShowLocationRequiredLabel);
				RaisePropertyChanged(() => NextCommand);
			}
		}

		public string Name
		{
			get => _faPage.Name;
			set
			{
				_faPage.Name = value;
				RaisePropertyChanged(() => Name);
				RaisePropertyChanged(() => NameRequiredLabel);
				RaisePropertyChanged(() => NextCommand);
			}
		}

		public Models.Text.RichText RichDescription
		{
			get => _faPage.RichDescription;
			set
			{
				_faPage.RichDescription = value;
				RaisePropertyChanged(() => RichDescription);
				RaisePropertyChanged(() => DescriptionRequiredLabel);
				RaisePropertyChanged(() => NextCommand);
			}
		}


		/// <summary>
		/// Label text comes from the helper, which receives null when there is no page or name.
		/// </summary>
		public string NameRequiredLabel => _faPagesHelper.GetNameRequiredLabel(_faPage?.Name);

		public string DescriptionRequiredLabel => _faPagesHelper.GetDescriptionRequiredLabel(_faPage?.RichDescription?.Text);

		public Point DefaultLocation
		{
			get => _defaultLocation;
			set {
				SetProperty(ref _defaultLocation, value);
			}
		}

		public bool ShowLocationRequiredLabel => Location == null;

		public IMvxAsyncCommand ChangeLocationCommand { get; }

		public IMvxAsyncCommand NextCommand { get; }

		public ILinksViewModelComponent LinksViewModelComponent { get; set; }

		public ISuggestionsViewModelComponent SuggestionsViewModelComponent { get; }

		public FAPageCreateDetailsViewModel(ICoreServices coreServices,
											IFAPagesHelper faPagesHelper,
											IEmbeddedMapViewModelComponent embeddedMapViewModelComponent,
											ILinksViewModelComponent linksViewModelComponent,
											ISuggestionsViewModelComponent suggestionsViewModelComponent) : base(coreServices)
		{
			ViewName = "Page Details";
			_faPagesHelper = faPagesHelper;
			_embeddedMapViewModelComponent = embeddedMapViewModelComponent;
			LinksViewModelComponent = linksViewModelComponent;
			SuggestionsViewModelComponent = suggestionsViewModelComponent;
			// Changes in the validity of the social handles must re-evaluate Next, since
			// CanExecuteNext reads that flag.
			LinksViewModelComponent.PropertyChanged += LinksViewModelComponent_PropertyChanged;

			// A null canExecute keeps this command always enabled, and the true flag lets
			// executions overlap.
			ChangeLocationCommand = new MvxAsyncCommand(ChangeLocationAsync, null, true);
			NextCommand = new MvxAsyncCommand(Next, CanExecuteNext);
		}

		public void Prepare(Parameters parameter)
		{
			_faPage = parameter.FAPage;
			LocationSet = _faPage.Location != null;
		}

		public override async Task Initialize()
		{
			// The map component's InitializeAsync is not awaited, so the rest of Initialize
			// continues without waiting for it.
			_embeddedMapViewModelComponent.InitializeAsync(this, Strings.RenvaRexPage_PageLocation);
			// Gives the links component the same page instance, so its edits land on the page that
			// Next passes on.
			LinksViewModelComponent.Initialize(_faPage, null);

			await SuggestionsViewModelComponent.Initialize(DefaultLocation?.ToCoordinate(), AliveToken);
			UpdateSuggestions();

			// Next is re-queried only after the links component is initialized, because
			// CanExecuteNext reads its validity.
			await RaisePropertyChanged(() => NextCommand);
			await base.Initialize();
		}

		private void UpdateSuggestions()
		{
			// The local user is used as the initial suggestion
			var user = new RenvaRex.Core.Models.Common.FAEntity
			{
				Id = Preferences.UserId,
				Description = $"{Preferences.FirstName} {Preferences.LastName}",
				AccountLevel = MembershipService.Levels,
				Photo = Preferences.ProfileMedia,
				Type = Enums.EntityType.User
			};

			SuggestionsViewModelComponent.InitialSuggestionsBuilder()
				.AddFromIdentiy(user)
				.Build();
		}

		private async Task Next()
		{
			// Handles are formatted before navigating, so the next step receives the page with
			// formatted handles.
			LinksViewModelComponent.FormatHandles();

			// Mode is left unset here, so the page-type step gets the enum's default value,
			// Create.
			var parameter = new FAPageTypeOfPageViewModel.Parameters { FAPage = _faPage };
			await NavigationService.Navigate<FAPageTypeOfPageViewModel, FAPageTypeOfPageViewModel.Parameters>(parameter);
		}

		private async Task ChangeLocationAsync()
		{
			await _embeddedMapViewModelComponent.ChangeLocationAsync();
		}

		public bool CanExecuteNext()
		{
			// The rules are checked in order: empty name or description, then the helper's minimum
			// length checks, then link validity, then location. The first rule that fails returns
			// false.
			if (string.IsNullOrWhiteSpace(Name) || string.IsNullOrWhiteSpace(RichDescription?.Text))
				return false;
			if (!_faPagesHelper.NameContainsEnoughChars(Name) || !_faPagesHelper.DescriptionContainsEnoughWords(RichDescription?.Text))
				return false;
			if (!LinksViewModelComponent.AllSocialHandlerAreValid)
				return false;
			if (!LocationSet)
				return false;

			return true;
		}

		private void LinksViewModelComponent_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Other property changes on the links component are ignored.
			if (e.PropertyName == nameof(ILinksViewModelComponent.AllSocialHandlerAreValid))
			{
				RaisePropertyChanged(() => NextCommand);
			}
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);

			// The whole page is stored as JSON under this view model's own key.
			bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_faPage);
		}

		protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
		{
			// Only this view model's key is handled, and restoring replaces the current page
			// instance.
			if (bundleKey == BundleKey)
			    _faPage = CoreServices.JsonService.DeserializeObject<FAPage>(serializedParameter);
		}

		public class Parameters
		{
			public FAPage FAPage { get; set; }
		}
	}
}

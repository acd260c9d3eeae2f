/*
 * Sits between the details and categories steps, holding the page and a mode and passing both on
 * when NextCommand runs. The mode is translated from this class's own enum to the categories view
 * model's enum. Page and mode are saved together in the state bundle and read back on restore.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.FAPages;
using MvvmCross.Commands;
using RenvaRex.Core.Services;
using MvvmCross.ViewModels;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.FAPages
{
	public class FAPageTypeOfPageViewModel : BaseViewModel, IMvxViewModel<FAPageTypeOfPageViewModel.Parameters>
	{
		private const string BundleKey = "FAPageTypeOfPageViewModelBundleKey";
		private FAPage _faPage;
		private Mode _mode;

		public bool IsEdit => _mode == Mode.Edit;

		public IMvxAsyncCommand NextCommand { get; }

		public FAPageTypeOfPageViewModel(ICoreServices coreServices) : base(coreServices)
		{
			// No canExecute is given, so the command is always enabled.
			NextCommand = new MvxAsyncCommand(NavigateToCategoriesAsync);
			ViewName = Strings.RenvaRexPageType_Title;
		}

		private async Task NavigateToCategoriesAsync()
		{
			// Edit maps to the categories Edit mode and anything else to Create.
			var parameters = new FAPageCategoriesViewModel.Parameters { FAPage = _faPage, Mode = IsEdit ? FAPageCategoriesViewModel.Mode.Edit : FAPageCategoriesViewModel.Mode.Create };
			await NavigationService.Navigate<FAPageCategoriesViewModel, FAPageCategoriesViewModel.Parameters>(parameters);
		}

		public void Prepare(Parameters parameter)
		{
			_faPage = parameter.FAPage;
			_mode = parameter.Mode;
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);
			var parameters = new Parameters { FAPage = _faPage, Mode = _mode };
			// Page and mode are stored together as one Parameters object so both come back on
			// restore.
			bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(parameters);
			}
		protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
		{
			if (bundleKey == BundleKey)
			{
				var parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
				_faPage = parameters.FAPage;
				_mode = parameters.Mode;
			}
		}

		public class Parameters
		{
			public FAPage FAPage { get; set; }

			public Mode Mode { get; set; }
		}

		public enum Mode
		{
			Create,
			Edit
		}
	}
}

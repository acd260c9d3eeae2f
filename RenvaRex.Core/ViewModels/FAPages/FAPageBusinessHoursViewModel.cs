using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FAPages
{
	/// <summary>
	/// Edits the business hours of the page passed in, writing straight into that same instance.
	/// Nothing is saved here; the edit screen saves the page.
	/// </summary>
	public class FAPageBusinessHoursViewModel : BaseViewModel, IMvxViewModel<FAPageBusinessHoursViewModel.Parameters>
	{
		private FAPage _faPage;

		public FAPageBusinessHoursViewModel(ICoreServices coreServices) : base(coreServices)
		{
		}

		/// <summary>
		/// Choosing custom hours gives the page an empty weekly schedule if it had none.
		/// </summary>
		public TypeOfBusinessHours TypeOfBusinessHours
		{
			get => _faPage?.TypeOfBusinessHours ?? TypeOfBusinessHours.NoHoursAvailable;
			set
			{
				if (_faPage == null)
					return;

				_faPage.TypeOfBusinessHours = value;
				if (value == TypeOfBusinessHours.CustomHours && _faPage.CustomBusinessHours == null)
					_faPage.CustomBusinessHours = new FAPageCustomBusinessHours();

				RaisePropertyChanged(() => TypeOfBusinessHours);
				RaisePropertyChanged(() => CustomBusinessHours);
			}
		}

		/// <summary>
		/// The page's weekly schedule, edited in place.
		/// </summary>
		public FAPageCustomBusinessHours CustomBusinessHours => _faPage?.CustomBusinessHours;

		public void Prepare(Parameters parameters)
		{
			_faPage = parameters?.FAPage;
		}

		public class Parameters
		{
			public FAPage FAPage { get; set; }
		}
	}
}

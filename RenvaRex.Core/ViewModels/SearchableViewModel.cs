/*
 * Abstract base view model that adds nothing to BaseViewModel beyond passing the core services to
 * its constructor.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels
{
	public abstract class SearchableViewModel : BaseViewModel
	{
		public SearchableViewModel(ICoreServices coreServices) : base(coreServices)
		{
		}
	}
}

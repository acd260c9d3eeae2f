/*
 * Two filter targets valued 1 and 2, whose display text is each view model's class name.
 */
using RenvaRex.Core.Attributes;
using RenvaRex.Core.ViewModels;

namespace RenvaRex.Core.Utilities
{
	public enum AdvanceFilterEnums
	{
		[EnumDisplay(Display = nameof(MyCatchesViewModel))]
		MyCatchesViewModel = 1,
		[EnumDisplay(Display = nameof(FishingReportViewModel))]
		FishingReportViewModel = 2,
	}
}

/*
 * Feedback categories: AppIssueBug is 1 and the rest follow implicitly as 2 to 5, each with a
 * Feedback_ display key.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum FeedbackType
	{
		[EnumDisplay(Display = "Feedback_App_Issue_Bug")]
		AppIssueBug = 1,
		[EnumDisplay(Display = "Feedback_Enhancement_Request")]
		EnhancementRequest,
		[EnumDisplay(Display = "Feedback_General")]
		GeneralFeedback,
		[EnumDisplay(Display = "Feedback_Forecast")]
		Forecast,
		[EnumDisplay(Display = "Feedback_Map")]
		Map
	}
}

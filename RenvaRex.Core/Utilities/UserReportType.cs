/*
 * Internal report reasons, implicitly numbered 0 to 3.
 */
namespace RenvaRex.Core.Utilities
{
	enum UserReportType
	{
		InappropriatePhoto,
		IncorectCatchData,
		BadLanguage,
		Other
	}
}

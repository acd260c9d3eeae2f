/*
 * A single Initialize method, with no arguments or result, is the whole contract.
 */
namespace RenvaRex.Core.Utilities.Announcements;

public interface IFeedbackBannerSessionListener
{
	void Initialize();
}

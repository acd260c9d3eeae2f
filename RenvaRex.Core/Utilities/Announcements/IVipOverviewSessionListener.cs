/*
 * Only an Initialize method, with no parameters and no result.
 */
namespace RenvaRex.Core.Utilities.Announcements;

public interface IVipOverviewSessionListener
{
	void Initialize();
}

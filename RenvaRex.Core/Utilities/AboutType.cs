/*
 * Five values numbered zero to four: account, badges, angler interests, bio and hometown.
 */
namespace RenvaRex.Core.Utilities
{
	public enum AboutType
	{
		Account,
		Badges,
		AnglerInterests,
		Bio,
		HomeTown
	}
}

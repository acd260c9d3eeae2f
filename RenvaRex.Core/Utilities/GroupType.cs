/*
 * Internal group kinds: Team 0, Club 1 and Friends 2.
 */
namespace RenvaRex.Core.Utilities
{
	enum GroupType
	{
		Team = 0,
		Club = 1,  
		Friends = 2
	}
}

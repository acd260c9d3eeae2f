/*
 * Kinds of angler detail, implicitly numbered from Heading 0 to Locality 4.
 */
namespace RenvaRex.Core.Utilities
{
	public enum AnglerInfoEnum
	{
		Heading,
		WaterType,
		FishingSkillLevel,
		FishSpeciesType,
		Locality
	}
}

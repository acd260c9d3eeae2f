/*
 * Lists the map avatar kinds with implicit values, from Default at 0 up to Walleye at 34.
 * Inserting a member shifts the value of every member after it.
 */
namespace RenvaRex.Core.Enums
{
	public enum MapModeAvatars
	{
		Default,
		Bass,
		Catfish,
		Grouper,
		FishingSpots,
		Billfish,
		Carp,
		Crab,
		Lobster,
		FishingRod,
		FishingBoat,
		Trophy,
		Marker,
		Ice,
		Kayak,
		Diving,
		WaterAccess,
		CurrentLocation,
		Cichlid,
		Crappie,
		Drum,
		Flounder,
		Gar,
		Inshore,
		Mackerel,
		Perch,
		PikeMuskie,
		Salmon,
		Snakehead,
		Snapper,
		Suckers,
		Sunfish,
		Trout,
		Tuna,
		Walleye
	}
}

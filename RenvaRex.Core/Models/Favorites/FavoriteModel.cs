namespace RenvaRex.Core.Models.Favorites
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;
    using RenvaRex.Core.Models.Common;
    using RenvaRex.Core.Models.Imaging;
    using RenvaRex.Core.Models.Locations;
    using RenvaRex.Core.Models.TackleGear;

    /// <summary>
    /// One of the user's favorites. Which optional fields are filled depends on Type (members count
    /// and visibility for groups, date and body of water for posts, tackle box flag for gear...).
    /// IsAvailable is false once the entity is gone or hidden.
    /// </summary>
    public class FavoriteModel : IId, ILocation
    {
        public string Id { get; set; }

        public EntityType Type { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public MembershipLevels AccountLevel { get; set; }

        public Media Photo { get; set; }

        public Media MapImage { get; set; }

        public Point Location { get; set; }

        public LocationInfo LocationInfo { get; set; }

        public float? Distance { get; set; }

        public IdDescription<string> BodyOfWater { get; set; }

        public long Date { get; set; }

        public Privacy.GroupPrivacy? GroupVisibility { get; set; }

        public int MembersCount { get; set; }

        public bool? InUserTackleBox { get; set; }

        public bool IsAvailable { get; set; } = true;

        public GearSummary ToGearSummary() => new GearSummary
        {
            Id = Id,
            Description = Name,
            Photo = Photo,
            InUserTackleBox = InUserTackleBox,
        };

        public Location ToLocation() => new Location
        {
            Id = Id,
            Name = Name,
            Type = Type,
            Latitude = Location?.Latitude ?? LocationInfo?.Coordinates?.Latitude ?? 0,
            Longitude = Location?.Longitude ?? LocationInfo?.Coordinates?.Longitude ?? 0,
            LocationInfo = LocationInfo,
            Distance = Distance,
        };
    }
}

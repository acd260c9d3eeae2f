namespace RenvaRex.Core.Models.Common
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// A mentionable entity (angler, group, page, body of water...) as shown in rich text.
    /// </summary>
    public class FAEntity : IIdentifiableEntityType
    {
        public string Id { get; set; }

        public string Description { get; set; }

        public EntityType Type { get; set; }

        public Media Photo { get; set; }

        public MembershipLevels AccountLevel { get; set; }
    }
}

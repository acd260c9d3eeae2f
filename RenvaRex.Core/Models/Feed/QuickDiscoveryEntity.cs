namespace RenvaRex.Core.Models.Feed
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// An entity offered in the feed's quick discovery strip: an angler, group or page the user
    /// follows (with its new activity) or one recommended to them.
    /// </summary>
    public class QuickDiscoveryEntity
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public Media Photo { get; set; }

        public EntityType Type { get; set; }

        public bool IsRecommendation { get; set; }

        public bool IsRead { get; set; }

        public bool IsVIP { get; set; }

        /// <summary>
        /// New posts since the user last looked.
        /// </summary>
        public int ActivityCount { get; set; }
    }
}

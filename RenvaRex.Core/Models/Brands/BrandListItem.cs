using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Brands
{
    /// <summary>
    /// A brand listed on an entity under one brand type, numbered from 1 within that type.
    /// </summary>
    public record BrandListItem
    {
        public string Id { get; init; }
        public string Name { get; init; }
        public Media Photo { get; init; }
        public string WebsiteUrl { get; init; }
        public int Position { get; init; }
        public BrandType BrandType { get; init; }

        /// <summary>
        /// A copy placed at the given position under the given brand type.
        /// </summary>
        public BrandListItem With(int position, BrandType brandType) => this with { Position = position, BrandType = brandType };
    }
}

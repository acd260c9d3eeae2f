namespace RenvaRex.Core.Models.Brands
{
    using System.Collections.Generic;

    /// <summary>
    /// The brands linked to a page, one list per brand type.
    /// </summary>
    public class BrandsResponse
    {
        public IList<BrandListItem> Sponsors { get; set; }

        public IList<BrandListItem> Partnerships { get; set; }

        public IList<BrandListItem> Supported { get; set; }
    }
}

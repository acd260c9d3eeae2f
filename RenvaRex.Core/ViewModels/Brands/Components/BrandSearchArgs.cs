/*
 * Carries a brand type alongside the inherited search arguments for brand searches.
 */
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Brands.Components
{
    public class BrandSearchArgs : SearchArgs
    {
        public BrandType BrandType { get; set; }
    }
}

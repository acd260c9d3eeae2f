using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Brands.Components
{
    /// <summary>
    /// Brand search run on behalf of the brands search list.
    /// </summary>
    public interface IBrandsSearchViewModelComponent : ISearchViewModelComponent<BrandsSearchListViewModel, BrandSearchArgs>
    {
    }
}

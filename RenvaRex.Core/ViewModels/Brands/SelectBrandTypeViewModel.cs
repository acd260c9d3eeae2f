/*
 * First step of adding a brand: it keeps the entity id and type passed in, and when the user picks
 * a brand type it opens the brand search list with all three values.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Brands
{
    public class SelectBrandTypeViewModel
        : BaseViewModel,
            IMvxViewModel<SelectBrandTypeViewModel.Parameters>
    {
        private string _entityId;
        private EntityType _entityType;
        public IMvxAsyncCommand<BrandType> SelectBrandTypeCommand { get; }

        public SelectBrandTypeViewModel(ICoreServices coreServices) : base(coreServices)
        {
            ViewName = Strings.Brands_AddBrand;
            SelectBrandTypeCommand = new FAMvxAsyncCommand<BrandType>(SelectTypeAsync);
        }

        /// <summary>
        /// SelectTypeAsync forwards exactly these values; if Prepare has not run they are null and
        /// the enum's default.
        /// </summary>
        public void Prepare(SelectBrandTypeViewModel.Parameters parameter)
        {
            _entityId = parameter.EntityId;
            _entityType = parameter.EntityType;
        }

        /// <summary>
        /// The picked type becomes the search screen's brand type, which then goes into every
        /// search and every add or remove call there.
        /// </summary>
        public async Task SelectTypeAsync(BrandType brandType)
        {
            await NavigationService.Navigate<BrandsSearchListViewModel, BrandsSearchListViewModel.Parameters>(
                new BrandsSearchListViewModel.Parameters
                {
                    BrandType = brandType,
                    EntityId = _entityId,
                    EntityType = _entityType
                });
        }
        
        /// <summary>
        /// No brand type here, since it is chosen on this screen.
        /// </summary>
        public class Parameters
        {
            public string EntityId { get; set; }
            public EntityType EntityType { get; set; }
        }
    }
}

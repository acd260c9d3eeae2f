/*
 * Specialises the action list base for fish species summaries: each page becomes list items in
 * no-pick mode wired to the view model's action and show-detail commands, and selecting an id
 * opens the paged species detail screen. Fetching data and showing the empty message remain with
 * subclasses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FishSpecies;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public abstract class FishSpeciesActionListViewModelComponent : ActionListViewModelComponent<FishSpeciesSummaryModel>
    {
        protected override Enums.EntityType EntityType => Enums.EntityType.FishSpecies;

        protected FishSpeciesActionListViewModelComponent(IListItemBuilder listItemBuilder,
            ICoreServices coreServices) : base(listItemBuilder, coreServices)
        {
        }

        public override IList<IFAItem> BuildListItemsFromPage(IDataPage page)
        {
            // A page whose data is not a list of fish species summaries makes the cast yield null,
            // so an empty item list is returned.
            var details = page.Data as IList<FishSpeciesSummaryModel>;

            if (details is null) return new List<IFAItem>();

            return new List<IFAItem>(details.Select(x =>
                _listItemBuilder.BuildDataItem(x, ListMode.NoPick, false, false, _viewModel.ActionCommand,
                    _viewModel.ShowDetailCommand)));
        }

        public override async Task ItemSelectedAsync(string id)
        {
            // Only models already loaded through GetPageAsync can be selected; an unknown id or an
            // unfetched list returns without navigating.
            var model = _modelList?.FirstOrDefault(m => m.Id == id);

            if (model is null) return;

            // The detail parameters take the id, title and photo straight from the loaded summary,
            // so no extra fetch happens here.
            var parameters = new PagedFishSpeciesDetailViewModel.Parameters(model.Id, model.Title, model.Photo);

            await _coreServices.NavigationService
                .Navigate<PagedFishSpeciesDetailViewModel, PagedFishSpeciesDetailViewModel.Parameters>(parameters);
        }

        public override object GetModelById(string id)
        {
            return _modelList?.FirstOrDefault(b => b.Id == id);
        }

        public override IFAItem BuildItemFromModel(object model)
        {
            return _listItemBuilder.BuildDataItem(model as FishSpeciesSummaryModel, ListMode.NoPick, false, false,
                _viewModel.ActionCommand, _viewModel.ShowDetailCommand);
        }

        public override void UpdateItemFromModel(IFAItem item, object model)
        {
            // Refills the existing item in place using the same mode, flags and commands as
            // BuildItemFromModel, so updated items match freshly built ones.
            _listItemBuilder.BuildDataItem(item as FAListDataItem, model as FishSpeciesSummaryModel, ListMode.NoPick,
                false, false, _viewModel.ActionCommand, _viewModel.ShowDetailCommand);
        }
    }
}

/*
 * Specialises the action list base for body-of-water summaries, turning fetched pages into list
 * items and opening the paged water detail view when an item is selected. Fetching data and
 * showing the empty message are still left to subclasses, which also name the navigation source
 * handed to the detail screen. Items are built with the view model's action command and no detail
 * command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public abstract class BodiesOfWaterActionListViewModelComponent : ActionListViewModelComponent<BodyOfWaterSummaryModel>
    {
        protected override Enums.EntityType EntityType => Enums.EntityType.BodyOfWater;
        protected abstract string WaterDetailNavigationSource { get; }

        protected BodiesOfWaterActionListViewModelComponent(IListItemBuilder listItemBuilder,
            ICoreServices coreServices) : base(listItemBuilder, coreServices)
        {
        }

        public override IList<IFAItem> BuildListItemsFromPage(IDataPage page)
        {
            // If the page data is not a list of body-of-water summaries the cast yields null and
            // an empty item list comes back instead of an exception.
            var details = page.Data as IList<BodyOfWaterSummaryModel>;

            if (details is null) return new List<IFAItem>();

            return new List<IFAItem>(details.Select(x =>
                _listItemBuilder.BuildDataItem(x, false, _viewModel.ActionCommand, null)));
        }

        public override async Task ItemSelectedAsync(string id)
        {
            // Selection searches only models already loaded by GetPageAsync; an unknown id or a
            // list not yet fetched returns without navigating.
            var model = _modelList?.FirstOrDefault(m => m.Id == id);

            if (model is null) return;

            // The detail screen is opened at the model's location, tagged with the subclass's
            // source.
            var parameters = new PagedBodyOfWaterDetailViewModel.Parameters(model.ToLocation())
            {
                Source = WaterDetailNavigationSource
            };

            await _coreServices.NavigationService
                .Navigate<PagedBodyOfWaterDetailViewModel, PagedBodyOfWaterDetailViewModel.Parameters>(parameters);
        }

        public override object GetModelById(string id)
        {
            return _modelList?.FirstOrDefault(b => b.Id == id);
        }

        public override IFAItem BuildItemFromModel(object model)
        {
            return _listItemBuilder.BuildDataItem(model as BodyOfWaterSummaryModel, false, _viewModel.ActionCommand,
                null);
        }

        public override void UpdateItemFromModel(IFAItem item, object model)
        {
            // This overload refills the existing item in place from the model rather than creating
            // a new one, with the same settings as BuildItemFromModel.
            _listItemBuilder.BuildDataItem(item as FAListDataItem, model as BodyOfWaterSummaryModel, false,
                _viewModel.ActionCommand, null);
        }
    }
}

/*
 * Serves as the base for list components whose rows are anglers: it turns a page of angler
 * summaries into rows and opens an angler's profile when a row is tapped. Subclasses such as
 * PageFollowersViewModelComponent supply the data fetch, view name and empty message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public abstract class AnglersActionListViewModelComponent :  
        ActionListViewModelComponent<AnglerSummaryModel>
    {
        protected override EntityType EntityType => EntityType.User;

        protected AnglersActionListViewModelComponent(
            IListItemBuilder listItemBuilder,
            ICoreServices coreServices
        ) : base(listItemBuilder, coreServices)
        {
        }

        /// <summary>
        /// Each row gets the view model's ActionCommand and a flag that is true when the angler's
        /// Id equals Preferences.UserId. If page.Data is not an
        /// IReadOnlyList&lt;AnglerSummaryModel&gt;, the Select is skipped and the List constructor
        /// throws ArgumentNullException.
        /// </summary>
        public override IList<IFAItem> BuildListItemsFromPage(IDataPage page)
        {
            return new List<IFAItem>((page.Data as IReadOnlyList<AnglerSummaryModel>)?.Select(
                x => _listItemBuilder.BuildDataItem(x, _viewModel.ActionCommand,
                    x.Id == _coreServices.Preferences.UserId)));
        }

        /// <summary>
        /// Looks the id up in the models kept by the base component; an unknown id, or no list yet,
        /// returns without navigating. Otherwise the profile opens with the summary's id, image,
        /// account level and name.
        /// </summary>
        public override async Task ItemSelectedAsync(string id)
        {
            var angler = _modelList?.FirstOrDefault(m => m.Id == id);
            if (angler == null)
                return;

            await this._coreServices.NavigationService.Navigate<AnglerProfileViewModel,
                AnglerProfileViewModel.Parameters>(
                new AnglerProfileViewModel.Parameters()
                {
                    AnglerProfile = new()
                    {
                        Id = angler.Id,
                        ProfileImage = angler.ProfileImage,
                        AccountLevel = angler.AccountLevel,
                        FullName = (AttributedText)angler.FullName
                    },
                });
        }
    }
}

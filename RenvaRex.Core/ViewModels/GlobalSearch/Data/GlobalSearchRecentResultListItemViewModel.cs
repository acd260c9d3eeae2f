/*
 * Plain data holder for one recent search result row: every member is a settable auto-property
 * with no logic, so whoever builds the item must fill Id, Name, Type, Subtitle and the commands.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Utilities.Preferences;
using System.Windows.Input;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Data
{
    public class GlobalSearchRecentResultListItemViewModel : IGlobalSearchRecentListItem, INamedEntity, IIdentifiableEntityType, IEntityType, ITwoLinesListItem
    {
        public string Id { get; set; }

        public Media TypeMedia { get; set; }

        public AttributedText Name { get; set; }

        public EntityType Type { get; set; }

        public string Subtitle { get; set; }

        public ICommand AccessoryCommand { get; set; }

        public ICommand ItemSelectedCommand { get; set; }

        /// <summary>
        /// Keeps the stored recent search entry the row was built from, typed to MapSearchModel.
        /// </summary>
        public RecentlyUsedSearch<MapSearchModel> SourceItem { get; set; }
    }
}

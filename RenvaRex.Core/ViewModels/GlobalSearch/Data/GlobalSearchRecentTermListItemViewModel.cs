/*
 * Plain data holder for one recent search term row, with the same members as the result row except
 * Type and Subtitle, and implementing only IGlobalSearchRecentListItem.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Utilities.Preferences;
using System.Windows.Input;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Data
{
    public class GlobalSearchRecentTermListItemViewModel : IGlobalSearchRecentListItem
    {
        public string Id { get; set; }

        public Media TypeMedia { get; set; }

        public AttributedText Name { get; set; }

        public ICommand AccessoryCommand { get; set; }

        public ICommand ItemSelectedCommand { get; set; }

        /// <summary>
        /// Links the row back to the stored recent search entry it was built from.
        /// </summary>
        public RecentlyUsedSearch<MapSearchModel> SourceItem { get; set; }
    }
}

/*
 * Gives each grid item a span size by finding it in Items at the same position: loading-indicator
 * items get 4 and all other items get 1.
 */
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Lists.Items.Common;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    public class DiscoveryGridSpanSizeLookup : GridLayoutManager.SpanSizeLookup
    {
        public IEnumerable<IListItem> Items { get; set; }

        public override int GetSpanSize(int position)
        {
            var listItem = Items.ElementAt(position);

            if (listItem is ILoadingIndicatorListItem)
                return 4;

            return 1;
        }

    }


}

/*
 * Header row for admin forms, holding only the text shown above a select row.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Admin.Utils
{
    public class AdminHeaderItemViewModel : IHeaderListItem
    {
        public AttributedText Name { get; set; }
    }
}

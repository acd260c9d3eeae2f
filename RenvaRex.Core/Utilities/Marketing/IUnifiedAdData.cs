/*
 * Joins list-item and entity-type contracts with read-only ad fields: the Ad itself, title,
 * description, action text and an FAEntity identity, with Ad and Identity redeclared using new.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Marketing;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IUnifiedAdData : IListItem, IIdentifiableEntityType
    {
        public new Ad Ad { get; }
        public string Title { get; }
        public string Description { get; }
        public string ActionText { get; }
        public new FAEntity Identity { get; }
    }
}

/*
 * A record search list row that has an id, an accessory image and a name from its base interfaces,
 * plus a filter type that can be changed.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services.Records;

namespace RenvaRex.Core.ViewModels.Records.Data;

public interface IRecordSearchListItem : IId, IAccesoryImageListItem, INamedListItem
{
    RecordFilterItemType Type { get; set; }
}

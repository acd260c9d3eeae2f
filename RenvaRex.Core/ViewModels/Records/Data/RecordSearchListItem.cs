using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services.Records;

namespace RenvaRex.Core.ViewModels.Records.Data;

/// <summary>
/// One option of a record filter step (a species, water, organization, state...), with the image
/// shown beside it when the option has one.
/// </summary>
public class RecordSearchListItem : IRecordSearchListItem
{
    public string Id { get; set; }
    public AttributedText Name { get; set; }
    public RecordFilterItemType Type { get; set; }
    public Media Image { get; set; }
}

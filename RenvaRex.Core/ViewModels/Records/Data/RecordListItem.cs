using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services.Records;

namespace RenvaRex.Core.ViewModels.Records.Data;

/// <summary>
/// One fishing record: the species and category as the name, the measure and date below, and the
/// record's photo. ActionUrl is where the record's details are found.
/// </summary>
public class RecordListItem : ITwoLinesListItem, IImageItem, IId
{
    public string Id { get; set; }
    public AttributedText Name { get; set; }
    public string Subtitle { get; set; }
    public Media? Photo { get; set; }
    public FishingRecordStatus Status { get; set; }
    public RecordIconType IconType { get; set; }
    public string ActionUrl { get; set; }
}

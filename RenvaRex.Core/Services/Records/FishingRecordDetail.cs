/*
 * Full detail of one record: owner, record item and record, plus IgfaWeightRecord and
 * IgfaLengthRecord, which have the same shape and can nest further.
 */
namespace RenvaRex.Core.Services.Records;

public class FishingRecordDetail
{
    public RecordItemOwner Owner { get; set; }
    public RecordItemInfo RecordItem { get; set; }
    public RecordInfo Record { get; set; }
    public FishingRecordDetail IgfaWeightRecord { get; set; }
    public FishingRecordDetail IgfaLengthRecord { get; set; }
}

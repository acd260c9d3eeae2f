/*
 * Summary row for one record: its item, its header fields and an action URL.
 */
namespace RenvaRex.Core.Services.Records;

public class FishingRecordHeader
{
    public RecordItemInfo RecordItem { get; set; }
    public RecordInfoHeader Record { get; set; }
    public string ActionUrl { get; set; }
}

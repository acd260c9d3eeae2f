/*
 * Groups one owner's record headers with optional sections and a count.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services.Records;

public class FishingRecordByOwner
{
    public RecordItemOwner Owner { get; set; }
    public FishingRecordHeader[] Items { get; set; }
    public FishingRecordSection[] Sections { get; set; }
    public int Count { get; set; }

    /// <summary>
    /// A null Sections gives null &gt; 0, which is false, so only a non-empty array counts.
    /// </summary>
    public bool HasSections => Sections?.Length > 0;
    
}

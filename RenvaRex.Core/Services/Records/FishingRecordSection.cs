/*
 * A named section identified by Id, with a Count.
 */
namespace RenvaRex.Core.Services.Records;

public class FishingRecordSection
{
    public string Id { get; set; }
    public string Name { get; set; }
    public int Count { get; set; }
}

/*
 * Owner of a record item; an unset OwnerType is 0, which matches none of the owner kinds 1, 16 and
 * 17.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Services.Records;

public class RecordItemOwner
{
    public FishingRecordOwnerType OwnerType { get; set; }
    public string OwnerId { get; set; }
    public string OwnerName { get; set; }
    public Media OwnerImage { get; set; }
}

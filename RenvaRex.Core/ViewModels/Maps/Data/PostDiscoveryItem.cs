/*
 * A post entry of the discover lists: media, the author's membership level, a nullable and a
 * required timestamp held as numbers, a staff pick flag, fish species and a tackle count.
 */
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class PostDiscoveryItem : DiscoveryItem
{
    public IList<Media> Media { get; set; }
    public MembershipLevels AccountLevel { get; set; }
    public long? PublishedDate { get; set; }
    public long DateTime { get; set; }
    public bool? StaffPicked { get; set; }
    public List<IdDescription<string>> PostFishSpecies { get; set; }
    public int UsedTackleGearCount { get; set; }
}

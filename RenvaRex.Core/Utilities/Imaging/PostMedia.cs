/*
 * Media that also holds private fields for its post's Id, entity type and optional response Id.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Imaging;

public class PostMedia : Media
{
	private string PostId { get; set; }
	private EntityType PostType { get; set; }
	private string? PostResponseId { get; set; }
}

/*
 * The group state that the edit helper works with: location, radius and whether a location is set,
 * an optional cover image, the group, its name and its rich description.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Groups.Utils;
public interface IGroupEditViewModel
{
	bool LocationSet { get; }
	Point Location { get; set; }
	float LocationRadius { get; set; }
	Media? CoverImage { get; set; }
	Group Group { get; }
	string GroupName { get; }
	RichText RichDescription { get; }
}

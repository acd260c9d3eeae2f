using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Groups
{
	/// <summary>
	/// The group's post sharing setting, reached on its own from the edit screen: the same flags as
	/// the allowed post types, written straight into the Group passed in; the Shares box decides
	/// whether members may share posts into the group. Nothing is saved here.
	/// </summary>
	public class GroupPostSharingSelectionViewModel : GroupAllowedPostTypesViewModel
	{
		public GroupPostSharingSelectionViewModel(ICoreServices coreServices)
			: base(coreServices)
		{
			ViewName = "Post Sharing";
		}
	}
}

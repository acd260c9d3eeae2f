using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

/// <summary>
/// Group cards: name, photo, and the visibility with the member count under it (the VIP club
/// group shows its visibility only), as the favorites list shows groups.
/// </summary>
public class GroupListItemBuilder : IGroupListItemBuilder
{
	private readonly IGroupBusinessRulesService _groupBusinessRulesService;

	public GroupListItemBuilder(IGroupBusinessRulesService groupBusinessRulesService)
	{
		_groupBusinessRulesService = groupBusinessRulesService;
	}

	public GroupListItem Build(IReadonlyGroup originalItem)
	{
		var item = new GroupListItem();
		Update(item, originalItem);
		return item;
	}

	public void Update(GroupListItem item, IReadonlyGroup originalItem)
	{
		if (item == null || originalItem == null)
			return;

		item.Id = originalItem.Id;
		item.Name = originalItem.Name;
		item.Photo = originalItem.Photo;
		item.Subtitle = GetSubtitle(originalItem);
	}

	private string GetSubtitle(IReadonlyGroup group)
	{
		var visibility = group.Visibility.GetEnumDisplayLocalized();
		if (_groupBusinessRulesService.IsVipGroup(group.Id))
			return visibility;

		return group.MembersCount != 1
			? string.Format(Strings.GroupPrivacyMembersFormat, visibility, group.MembersCount.ToKiloFormat())
			: string.Format(Strings.GroupPrivacyOneMemberFormat, visibility);
	}
}

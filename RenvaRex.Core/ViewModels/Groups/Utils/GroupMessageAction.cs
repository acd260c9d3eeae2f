/*
 * The kind of change a group message reports: created, updated or deleted.
 */
namespace RenvaRex.Core.ViewModels.Groups.Utils;

public enum GroupMessageAction
{
	Created,
	Updated,
	Deleted,
}

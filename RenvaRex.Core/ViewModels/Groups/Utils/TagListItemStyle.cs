/*
 * The color styles a tag list item can take: gray or aqua.
 */
namespace RenvaRex.Core.ViewModels.Groups.Utils;

public enum TagListItemStyle
{
    Gray,
    Aqua,
}

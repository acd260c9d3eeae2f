/*
 * Vertical alignment for list item content, either top or middle.
 */
namespace RenvaRex.Core.ViewModels.FAList;

public enum ContentVerticalAlign
{
    Top,
    Middle,
}

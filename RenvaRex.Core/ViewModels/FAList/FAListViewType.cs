/*
 * Fixed numbers for list row types. Values 0 to 5 are entity item variants, and 6 to 11 are other
 * rows such as headers, messages, footers and ads.
 */
namespace RenvaRex.Core.ViewModels.FAList;

public enum FAListViewType
{
    // EntityListItem 
    EntityDefault = 0,
    EntityWithInfo = 1,
    EntityWithMenu = 2,
    EntityWithAction = 3,
    EntityWithSecondarymage = 4,
    EntityWithMultiselectCheckbox = 5,
    // not entityes
    Header = 6,
    Placeholder = 7,
    Message = 8,
    Command = 9,
    Footer = 10,
    Ad = 11,
}

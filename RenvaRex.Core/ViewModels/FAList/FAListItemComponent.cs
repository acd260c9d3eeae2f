/*
 * Named parts of a list item, from title and images through to menu and reviews summary.
 */
namespace RenvaRex.Core.ViewModels.FAList;

public enum FAListItemComponent
{
    Title,
    Subtitle,
    PrimaryImage,
    Action,
    SecondaryImage,
    InformationIcon,
    MultiselectCheckbox,
    Menu,
    NoCheck,
    ReviewsSummary
}

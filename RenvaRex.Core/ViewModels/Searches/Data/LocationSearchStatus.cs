/*
 * Status of a location search: None, ContainResults or Display.
 */
namespace RenvaRex.Core.ViewModels.Searches.Data;

public enum LocationSearchStatus
{
    None,
    ContainResults,
    Display
}

/*
 * How a page's business hours are given: not available, always open or custom.
 */
namespace RenvaRex.Core.Models.FAPages
{
    public enum TypeOfBusinessHours
    {
        NoHoursAvailable = 0,
        AlwaysOpen = 1,
        CustomHours = 2,
    }
}

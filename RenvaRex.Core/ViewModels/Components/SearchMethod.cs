/*
 * Chooses whether a search runs after a delay or right away.
 */
namespace RenvaRex.Core.ViewModels.Components;

public enum SearchMethod
{
    Delayed,
    Now
}

/*
 * Map initialization stages, with NotStarted as 0 and the default, ending in Failed or Done.
 */
namespace RenvaRex.Core.ViewModels.Components.Map;

public enum FAMapInitializationStatus
{
    NotStarted,
    InProgress,
    Failed,
    Done
}

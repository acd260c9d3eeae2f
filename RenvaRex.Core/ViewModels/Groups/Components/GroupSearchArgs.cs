using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Groups.Components;

/// <summary>
/// Search arguments for the group search.
/// </summary>
public class GroupSearchArgs : SearchArgs
{
}

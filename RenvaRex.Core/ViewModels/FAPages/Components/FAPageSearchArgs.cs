using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.FAPages.Components;

/// <summary>
/// Search arguments for the page search.
/// </summary>
public class FAPageSearchArgs : SearchArgs
{
}

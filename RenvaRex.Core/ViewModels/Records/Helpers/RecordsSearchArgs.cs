using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Records.Helpers;

/// <summary>
/// Search arguments of the records filter list.
/// </summary>
public class RecordsSearchArgs : SearchArgs
{
}

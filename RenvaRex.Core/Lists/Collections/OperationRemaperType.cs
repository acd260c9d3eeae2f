namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// This chooses whether operations are mapped by their final index or their original index.
/// Says whether a remaper's position is measured after the change (FinalIndex: adds and move
/// targets) or before it (OriginalIndex: removals, replaces and move sources).
/// </summary>
public enum OperationRemaperType
{
    FinalIndex,
    OriginalIndex,
}

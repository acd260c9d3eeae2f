namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// Says whether a remaper's position is measured after the change (FinalIndex: adds and move
/// targets) or before it (OriginalIndex: removals, replaces and move sources).
/// </summary>
public enum OperationRemaperType
{
    FinalIndex,
    OriginalIndex,
}

namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// [Types]
/// Refresh is distinct from Replace and is used by ItemRefreshed.
/// ListChanger.Execute, ListChangerCore.Switch and the batched OrderMergeBatchFilter sort by this
/// member order.
/// </summary>
public enum OperationType
{
    /// <summary>
    /// Item is removed from the list. Leaves a blank space where it was previously. Does not effect the total number of items.
    /// </summary>
    Replace,
    /// <summary>
    /// Item is removed from the list. Leaves a blank space where it was previously. Reduces the total item count by the number removed.
    /// </summary>
    Remove,
    /// <summary>
    /// Item is added. Previous blank space is filled. Increases the total item count by the number added.
    /// </summary>
    Add,
    /// <summary>
    /// Item is removed from one index, added to another. Does not effect the total number of items.
    /// </summary>
    Move,
    /// <summary>
    /// Informs the <see cref="ListChangesBuilder{T}"/> that these items need refreshing.
    /// </summary>
    Refresh
}

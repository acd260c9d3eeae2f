namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// A wrapper that allows the storage of different list operations.
/// </summary>
/// <param name="type"></param>
/// <param name="action"></param>
/// <typeparam name="T"></typeparam>
public class ListOperations<T>(OperationType type, Func<List<T>, bool, IReadOnlyList<OperationResult>> action)
{
    /// <summary>
    /// The type decides which pass runs the action. Remove operations run first, in reverse queue
    /// order, and all others run afterwards in queue order.
    /// </summary>
    public OperationType Type { get; } = type;
    /// <summary>
    /// The action receives a list to edit and a batch flag, and returns results describing what it
    /// did. ListChanger always passes it a copy, never the target list.
    /// </summary>
    public Func<List<T>, bool, IReadOnlyList<OperationResult>> Action { get; } = action;
    
}

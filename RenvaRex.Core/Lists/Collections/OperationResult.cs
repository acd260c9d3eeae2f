namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// Used to inform the <see cref="IList{T}.CollectionChanged"/> what has been done.
/// </summary>
/// <param name="type">Type of operation that was performed: Add, Remove, Replace, Move, Refresh</param>
/// <param name="startIndex">Index where the operation started</param>
/// <param name="count">Number of items to process. <see cref="OperationType.Replace"/> only ever has 1 item</param>
public class OperationResult(OperationType type, int startIndex, int count)
{
    /// <summary>
    /// A new Guid is created per instance, so two results share a group only when OperationGroup is
    /// set explicitly.
    /// </summary>
    public Guid OperationGroup { get; set; } = Guid.NewGuid();
    public OperationType Type { get; } = type;
    /// <summary>
    /// Count is settable because ProcessList merges adjacent results by growing the count.
    /// </summary>
    public int Count { get; set; } = count;
    public int StartIndex { get; set; } = startIndex;
    /// <summary>
    /// TargetIndex is only assigned by the Move and Refresh constructors; otherwise it stays 0.
    /// </summary>
    public int TargetIndex { get; set; }

    /// <summary>
    /// A move always covers exactly one item.
    /// </summary>
    public OperationResult(int sourceIndex, int targetIndex) : this(OperationType.Move, sourceIndex, 1)
    {
        TargetIndex = targetIndex;
    }
    /// <summary>
    /// For a refresh, TargetIndex mirrors StartIndex so that offsetting keeps both equal.
    /// </summary>
    public OperationResult(int targetIndex) : this(OperationType.Refresh, targetIndex, 1)
    {
        TargetIndex = targetIndex;
    }

    /// <summary>
    /// Used internally to be able to adjust an <see cref="OperationResult"/> listed in a <see cref="ListChangesBuilder{T}"/> after another it has been added to the list.
    /// </summary>
    /// <param name="offset"></param>
    public void OffsetBy(int offset)
    {
        // Every type shifts StartIndex. Move and Refresh also shift TargetIndex so both ends stay
        // aligned. Example: Move 5→8 with offset -2 becomes 3→6.
        switch (Type)
        {
            case OperationType.Add:
            case OperationType.Remove:
            case OperationType.Replace:
            case OperationType.Move:
            case OperationType.Refresh:
            default:
                if (Type is OperationType.Move or OperationType.Refresh)
                {
                    TargetIndex += offset;
                }
                StartIndex += offset;
                break;
        }
    }

    // used in the ordering process.
    public IEnumerable<OperationRemaper> GetRemapers()
    {
        // Adds are tracked in final positions with their count, and removals in original positions
        // with their count. Replaces count zero. A move gives two zero-count remapers: its target
        // in final positions and its source in original positions. Refresh gives none.
        switch (Type)
        {
            case OperationType.Add:
                yield return new OperationRemaper(OperationRemaperType.FinalIndex, Count, this);
                break;
            case OperationType.Remove:
                yield return new OperationRemaper(OperationRemaperType.OriginalIndex, Count, this);
                break;
            case OperationType.Replace:
                yield return new OperationRemaper(OperationRemaperType.OriginalIndex, 0, this);
                break;
            case OperationType.Move:
                yield return new OperationRemaper(OperationRemaperType.FinalIndex, 0, this, true);
                yield return new OperationRemaper(OperationRemaperType.OriginalIndex, 0, this);
                break;
            case OperationType.Refresh:
            default:
                break;
        }
    }
}

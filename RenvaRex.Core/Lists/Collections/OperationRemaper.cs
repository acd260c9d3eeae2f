/*
 * Shifts the start index of one wrapped OperationResult by another remaper's Count times a sign,
 * or its target index when targetAsIndex is set. OperationResult.GetRemapers creates these: one
 * per add, remove or replace, two for a move and none for a refresh. GetCompleteResultsList merges
 * each new remaper into the previous one through OffsetBy. The wrapped result is a shared object
 * changed in place, so the shift also shows in the results list.
 */
namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// A class used to help me determine if a <see cref="OperationResult{T}"/> should be adjusted after a new operation has been done.
/// </summary>
/// <param name="type"></param>
/// <param name="count"></param>
/// <param name="result"></param>
/// <param name="targetAsIndex"></param>
public class OperationRemaper(OperationRemaperType type, int count, OperationResult result, bool targetAsIndex = false)
{
    private OperationResult _result = result;
    private bool _targetAsIndex = targetAsIndex;
    public OperationRemaperType Type { get; } = type;
    public int Count { get; } = count;

    public int StartIndex
    {
        // The two remapers of a move wrap the same result; the targetAsIndex one reads
        // TargetIndex, the other StartIndex.
        get => !_targetAsIndex ? _result.StartIndex : _result.TargetIndex;
    }

    public int MultiplierFor(OperationRemaper other)
    {
        // Within one group, only add-with-add or remove-with-remove shifts, by +1 times the count;
        // any other pairing returns 0.
        if (_result.OperationGroup == other._result.OperationGroup)
        {
            if (_result.Type == OperationType.Add && other._result.Type == OperationType.Add)
            {
                return 1;
            }

            if (_result.Type == OperationType.Remove && other._result.Type == OperationType.Remove)
            {
                return 1;
            }

            return 0;
        }

        // Across groups, a final-index count pulls an original index down; other Count 2 gives -2,
        // every other pairing +2.
        if (Type == OperationRemaperType.OriginalIndex && other.Type == OperationRemaperType.FinalIndex)
        {
            return -1;
        }
                    
        return 1;
    }
    
    public void OffsetBy(OperationRemaper other)
    {
        int multiplier = MultiplierFor(other);
        // Replaces and moves carry Count 0, so as the other remaper they never shift anything.
        if (other.Count == 0 || multiplier == 0)
        {
            return;
        }
        
        if (_targetAsIndex)
        {
            _result.TargetIndex += other.Count * multiplier;
        }
        else
        {
            _result.StartIndex += other.Count * multiplier;
        }
    }
}

/*
 * Kinds of change made to a tackle gear item: created, deleted or updated.
 */
namespace RenvaRex.Core.Messages.TackleGear
{
    public enum TackleGearOperation
    {
        Created,
        Deleted,
        Updated
    }
}

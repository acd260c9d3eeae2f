/*
 * Exposes the recorded list operations of a change set that can also be applied.
 */
namespace RenvaRex.Core.Lists.Collections
{
    using System.Collections.Generic;

    public interface IChangesBuilder<T> : IListChangerApplyer<T>
    {
        public IReadOnlyList<ListOperations<T>> Operations { get; }
    }    
}

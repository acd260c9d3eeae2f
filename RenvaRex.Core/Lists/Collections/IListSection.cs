/*
 * One section of a list, with its item count and its shadow-copy controls.
 */
namespace RenvaRex.Core.Lists.Collections
{
    public interface IListSection<T>
    {
        public int Count { get; } 

        public void CommitChangesToShadow();

        public void IsolateShadowContext();
    }
}

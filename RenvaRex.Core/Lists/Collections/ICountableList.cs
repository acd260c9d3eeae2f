namespace RenvaRex.Core.Lists.Collections
{
    /// <summary>
    /// This is a shared contract for anything that reports an item count.
    /// </summary>
    public interface ICountableList
    {
        public int Count { get; }
    }
}

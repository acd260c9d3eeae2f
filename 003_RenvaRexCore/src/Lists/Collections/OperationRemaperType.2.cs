namespace RenvaRex.Core.Lists.Collections
{
    /// <summary>
    /// This chooses whether operations are mapped by their final index or their original index.
    /// </summary>
    public enum OperationRemaperType
    {
        FinalIndex,
        OriginalIndex
    }
}

namespace RenvaRex.Core.Lists.Collections
{
    /// <summary>
    /// Refresh is distinct from Replace and is used by ItemRefreshed.
    /// </summary>
    public enum OperationType
    {
        Replace,
        Remove,
        Add,
        Move,
        Refresh
    }
}

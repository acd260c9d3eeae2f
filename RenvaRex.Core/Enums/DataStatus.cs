namespace RenvaRex.Core.Enums
{
    /// <summary>
    /// The failure states are split into no internet and generic, so the UI can show a separate
    /// message for each.
    /// </summary>
    public enum DataStatus
    {
        Displaying,
        Loading,
        LoadFailedNoInternet,
        LoadFailedGeneric,
        Refreshing,
        RefreshFailedNoInternet,
        RefreshFailedGeneric,
        /// <summary>
        /// Just loaded from the service, not restored or passed on from another screen.
        /// </summary>
        FreshData
    }
}

namespace RenvaRex.Core.Enums
{
    /// <summary>
    /// Tab indexes passed when navigating to a tabbed home screen. Activity is the activity
    /// screen's second tab, Pending, where failed and queued uploads are listed.
    /// </summary>
    public enum RenvaRexSubtabsNavigation
    {
        Activity = 1
    }
}

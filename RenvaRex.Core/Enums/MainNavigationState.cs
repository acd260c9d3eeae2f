namespace RenvaRex.Core.Enums
{
    /// <summary>
    /// Tab indexes of the main screens, passed as the int parameter when navigating to them.
    /// </summary>
    public static class MainNavigationState
    {
        /// <summary>
        /// The activity screen's Pending tab, where the user's queued and failed uploads are
        /// listed (the same tab as <see cref="RenvaRexSubtabsNavigation.Activity"/>).
        /// </summary>
        public const int MyActivity = (int)RenvaRexSubtabsNavigation.Activity;
    }
}

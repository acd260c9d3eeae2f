namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Steps of an ad slot, from preloading to attached to visible, and the updates a slot reports.
    /// </summary>
    public enum ConnectorState
    {
        Preloading,
        Attached,
        Visible,
        /// <summary>
        /// The slot's connector exists but nothing has happened to it yet.
        /// </summary>
        Default,
        /// <summary>
        /// An update that left the slot as it was.
        /// </summary>
        NotChanged,
        /// <summary>
        /// The slot's ad was thrown away.
        /// </summary>
        Discarded
    }
}

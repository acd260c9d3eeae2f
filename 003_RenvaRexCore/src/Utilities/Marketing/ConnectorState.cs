namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Steps of an ad slot, from preloading to attached to visible.
    /// </summary>
    public enum ConnectorState
    {
        Preloading,
        Attached,
        Visible
    }
}

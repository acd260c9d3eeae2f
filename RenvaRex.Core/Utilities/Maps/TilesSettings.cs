namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// The tile source settings a map view needs before it can draw layers; the platform map view
    /// reads them.
    /// </summary>
    public class TilesSettings
    {
    }
}

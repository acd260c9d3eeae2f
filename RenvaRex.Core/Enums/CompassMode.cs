namespace RenvaRex.Core.Enums
{
    /// <summary>
    /// How the map follows the compass; Rotate turns the map with the device heading.
    /// </summary>
    public enum CompassMode
    {
        None = 0,
        Rotate = 1
    }
}

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// A map pin; PostsCount is the number of posts the pin stands for.
    /// </summary>
    public class PinMarkerDefinition : MarkerDefinition
    {
        public int PostsCount { get; set; }
    }
}

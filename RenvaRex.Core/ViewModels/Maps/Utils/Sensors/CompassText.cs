namespace RenvaRex.Core.ViewModels.Maps.Utils.Sensors
{
    /// <summary>
    /// Heading text built for a compass reading: the degrees and the cardinal direction.
    /// </summary>
    public class CompassText
    {
        public string Degrees { get; set; }
        public string Direction { get; set; }
    }
}

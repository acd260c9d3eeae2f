namespace RenvaRex.Core.Models.Imaging
{
    /// <summary>
    /// The ARGB colour that dominates a media item, shown while it loads.
    /// </summary>
    public class MediaColor
    {
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }
    }
}

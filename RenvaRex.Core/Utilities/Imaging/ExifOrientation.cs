namespace RenvaRex.Core.Utilities.Imaging
{
    /// <summary>
    /// The values of a photo's EXIF orientation tag: how the stored pixels must be turned (and
    /// mirrored) to show the picture upright.
    /// </summary>
    public enum ExifOrientation
    {
        Undefined = 0,
        Normal = 1,
        FlipHorizontal = 2,
        Rotate180 = 3,
        FlipVertical = 4,

        /// <summary>
        /// Mirrored top to bottom, which is a half turn of a left-right mirror image.
        /// </summary>
        Flip180 = FlipVertical,
        Transpose = 5,
        Rotate90 = 6,
        Transverse = 7,
        Rotate270 = 8
    }
}

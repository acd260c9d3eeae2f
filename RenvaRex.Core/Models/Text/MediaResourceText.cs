namespace RenvaRex.Core.Models.Text;

/// <summary>
/// An inline image taken from the app's own image resources by name, sized relative to the
/// surrounding text.
/// </summary>
public class MediaResourceText : IMediaText
{
    public string Name { get; private set; }

    public float? SizeRatio { get; private set; }

    /// <summary>
    /// Resource images carry no known dimensions.
    /// </summary>
    public float? AspectRatio => null;

    public static MediaResourceText FromName(string name, float? sizeRatio = null)
        => new MediaResourceText { Name = name, SizeRatio = sizeRatio };
}

// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ExifInterface.Media.ExifInterface; the image's tags are read with MetadataExtractor (an image it cannot read has no tags, as a corrupt one has on Android).
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Jpeg;

namespace AndroidX.ExifInterface.Media;

public class ExifInterface : Java.Lang.Object
{
    public const string TagDatetime = "DateTime";
    public const string TagImageLength = "ImageLength";
    public const string TagImageWidth = "ImageWidth";
    public const string TagOrientation = "Orientation";

    /// <summary>The EXIF tag numbers of the tag names.</summary>
    static readonly Dictionary<string, int> _tagIds = new()
    {
        [TagDatetime] = ExifDirectoryBase.TagDateTime,
        [TagImageLength] = ExifDirectoryBase.TagImageHeight,
        [TagImageWidth] = ExifDirectoryBase.TagImageWidth,
        [TagOrientation] = ExifDirectoryBase.TagOrientation,
    };

    readonly IReadOnlyList<MetadataExtractor.Directory> _directories = Array.Empty<MetadataExtractor.Directory>();

    public ExifInterface(string filename)
    {
        using var stream = File.OpenRead(filename);
        _directories = Read(stream);
    }

    public ExifInterface(Java.IO.File file)
        : this(file.Path)
    {
    }

    public ExifInterface(Stream inputStream)
    {
        _directories = Read(inputStream);
    }

    static IReadOnlyList<MetadataExtractor.Directory> Read(Stream stream)
    {
        try
        {
            return ImageMetadataReader.ReadMetadata(stream);
        }
        catch (ImageProcessingException)
        {
            return Array.Empty<MetadataExtractor.Directory>();
        }
    }

    /// <summary>The tag's value as EXIF writes it; the size of a JPEG without size tags comes from its frame, as on Android.</summary>
    public string GetAttribute(string tag)
    {
        var id = _tagIds[tag];
        var value = _directories.OfType<ExifDirectoryBase>().Select(d => d.GetString(id)).FirstOrDefault(v => v != null);
        var frame = _directories.OfType<JpegDirectory>().FirstOrDefault();
        return value ?? (frame == null ? null : tag == TagImageWidth ? frame.GetString(JpegDirectory.TagImageWidth) : tag == TagImageLength ? frame.GetString(JpegDirectory.TagImageHeight) : null);
    }

    public int GetAttributeInt(string tag, int defaultValue) => int.TryParse(GetAttribute(tag), out var value) ? value : defaultValue;

    /// <summary>Latitude and longitude from the GPS tags; null without them.</summary>
    public double[] GetLatLong()
    {
        var location = _directories.OfType<GpsDirectory>().FirstOrDefault()?.GetGeoLocation();
        return location == null ? null : new[] { location.Latitude, location.Longitude };
    }
}

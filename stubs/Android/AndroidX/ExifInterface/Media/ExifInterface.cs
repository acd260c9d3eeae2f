// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ExifInterface.Media.ExifInterface; no image metadata is read here, so every tag is absent.
namespace AndroidX.ExifInterface.Media;

public class ExifInterface : Java.Lang.Object
{
    public const string TagDatetime = "DateTime";
    public const string TagImageLength = "ImageLength";
    public const string TagImageWidth = "ImageWidth";
    public const string TagOrientation = "Orientation";

    public ExifInterface(string filename)
    {
    }

    public ExifInterface(Java.IO.File file)
    {
    }

    public ExifInterface(Stream inputStream)
    {
    }

    public string GetAttribute(string tag) => null;

    public int GetAttributeInt(string tag, int defaultValue) => defaultValue;

    public double[] GetLatLong() => null;
}

using SkiaSharp;

namespace RenvaRex.Tests;

/// <summary>
/// Real JPEG photos in the device's photo library (the media provider stand-in's folder, under the
/// app's data folder so the run removes it), with the permission prompts answered "allow".
/// </summary>
public static class DevicePhotos
{
    /// <summary>
    /// Puts <paramref name="count"/> 640x480 photos in the library's camera album, newest last; the
    /// first gets GPS tags of <paramref name="firstAt"/> when given.
    /// </summary>
    public static void Add(RunningApp app, int count, (double Latitude, double Longitude)? firstAt = null)
    {
        var album = Directory.CreateDirectory(Path.Combine(app.DataDirectory, "device-photos", "Camera")).FullName;
        for (var i = 0; i < count; i++)
        {
            var file = Path.Combine(album, $"IMG_{i}.jpg");
            File.WriteAllBytes(file, Jpeg(640, 480, i == 0 ? firstAt : null));
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddMinutes(i - count));
        }
        Android.Provider.MediaProvider.Folder = Path.GetDirectoryName(album);
        Android.App.Activity.PermissionPromptAnswer = _ => true;
    }

    /// <summary>A JPEG of the size; with a position, an EXIF segment (APP1) holding its GPS tags follows the start marker.</summary>
    private static byte[] Jpeg(int width, int height, (double Latitude, double Longitude)? gps = null)
    {
        using var bitmap = new SKBitmap(width, height);
        bitmap.Erase(SKColors.SteelBlue);
        var jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray();
        if (gps is not { } at)
            return jpeg;

        // Big-endian TIFF: IFD0 (at 8) points to the GPS IFD (at 26), whose rationals start at 80.
        var tiff = new List<byte>();
        void U16(int v) => tiff.AddRange(new[] { (byte)(v >> 8), (byte)v });
        void U32(long v) => tiff.AddRange(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
        void Entry(int tag, int type, int count, long value)
        {
            U16(tag);
            U16(type);
            U32(count);
            U32(value);
        }
        tiff.AddRange("MM"u8.ToArray());
        U16(42);
        U32(8);
        U16(1);
        Entry(0x8825, 4, 1, 26);
        U32(0);
        U16(4);
        Entry(1, 2, 2, (long)(at.Latitude < 0 ? 'S' : 'N') << 24);
        Entry(2, 5, 3, 80);
        Entry(3, 2, 2, (long)(at.Longitude < 0 ? 'W' : 'E') << 24);
        Entry(4, 5, 3, 104);
        U32(0);
        foreach (var degrees in new[] { Math.Abs(at.Latitude), Math.Abs(at.Longitude) })
        {
            U32((long)Math.Round(degrees * 1000000));
            U32(1000000);
            U32(0);
            U32(1);
            U32(0);
            U32(1);
        }
        var app1 = new List<byte> { 0xFF, 0xE1, (byte)((tiff.Count + 8) >> 8), (byte)(tiff.Count + 8) };
        app1.AddRange("Exif\0\0"u8.ToArray());
        app1.AddRange(tiff);
        return jpeg.Take(2).Concat(app1).Concat(jpeg.Skip(2)).ToArray();
    }
}

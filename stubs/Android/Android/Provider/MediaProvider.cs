// Stand-in for the device's media provider (no Android workload here): the photo library that MediaStore's content uris query, made of the image files (JPEG, PNG) in a folder that a run names (RENVAREX_MEDIA_FOLDER, or Folder, which tests set); each subfolder is an album. No folder set: the library is empty.
using Android.Database;
using SkiaSharp;

namespace Android.Provider;

public static class MediaProvider
{
    static readonly string[] _extensions = { ".jpg", ".jpeg", ".png" };

    /// <summary>The folder of the library's images; null for an empty library.</summary>
    public static string Folder { get; set; } = System.Environment.GetEnvironmentVariable("RENVAREX_MEDIA_FOLDER");

    /// <summary>
    /// The library's images (the images uri, one image by its appended id, or the files uri) that
    /// match the selection ("column = ?" or "column=value" parts joined by OR), in the sort order
    /// ("column [ASC|DESC]"), with the projection's columns; null for another uri.
    /// </summary>
    internal static ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
    {
        var images = MediaStore.Images.Media.ExternalContentUri.ToString();
        var text = uri.ToString();
        if (text != MediaStore.Files.GetContentUri("external").ToString() && !text.StartsWith(images))
            return null;
        var rows = Images().Where(r => text.Length <= images.Length || r["_id"].ToString() == uri.LastPathSegment);
        if (!string.IsNullOrEmpty(selection))
            rows = rows.Where(r => selection.Split(" OR ").Any(part => Matches(r, part, selectionArgs)));
        var order = sortOrder?.Split(' ');
        if (order != null)
            rows = order.Length > 1 && order[1] == "DESC" ? rows.OrderByDescending(r => r[order[0]]) : rows.OrderBy(r => r[order[0]]);
        var cursor = new MatrixCursor(projection);
        foreach (var row in rows)
            cursor.AddRow(projection.Select(c => row[c]).ToArray());
        return cursor;
    }

    /// <summary>The file of an image's content uri; null for another uri.</summary>
    internal static string PathOf(Android.Net.Uri uri)
        => uri.ToString().StartsWith(MediaStore.Images.Media.ExternalContentUri + "/") ? Images().FirstOrDefault(r => r["_id"].ToString() == uri.LastPathSegment)?["_data"] as string : null;

    static bool Matches(Dictionary<string, object> row, string part, string[] selectionArgs)
    {
        var sides = part.Split('=', 2);
        var value = sides[1].Trim() == "?" ? selectionArgs[0] : sides[1].Trim();
        return row[sides[0].Trim()].ToString() == value;
    }

    /// <summary>One row a file, its id its place in the folder's sorted list (from 1); size and orientation as the file stores them.</summary>
    static IEnumerable<Dictionary<string, object>> Images()
    {
        if (string.IsNullOrEmpty(Folder) || !System.IO.Directory.Exists(Folder))
            return Enumerable.Empty<Dictionary<string, object>>();
        return System.IO.Directory.EnumerateFiles(Folder, "*", SearchOption.AllDirectories)
            .Where(f => _extensions.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant()))
            .Order()
            .Select((file, index) =>
            {
                using var codec = SKCodec.Create(file);
                return new Dictionary<string, object>
                {
                    ["_id"] = (long)index + 1,
                    ["_data"] = file,
                    ["bucket_display_name"] = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(file)),
                    ["date_added"] = new DateTimeOffset(File.GetLastWriteTimeUtc(file)).ToUnixTimeSeconds(),
                    ["mime_type"] = System.IO.Path.GetExtension(file).ToLowerInvariant() == ".png" ? "image/png" : "image/jpeg",
                    ["media_type"] = (int)MediaType.Image,
                    ["width"] = codec?.Info.Width ?? 0,
                    ["height"] = codec?.Info.Height ?? 0,
                    ["orientation"] = codec?.EncodedOrigin switch { SKEncodedOrigin.RightTop => 90, SKEncodedOrigin.BottomRight => 180, SKEncodedOrigin.LeftBottom => 270, _ => 0 },
                };
            })
            .ToList();
    }
}

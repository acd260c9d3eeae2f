using System.IO;

namespace RenvaRex.Core.Utilities.Extensions;

public static class StreamExtensions
{
    /// <summary>
    /// Writes the rest of the stream to the file at path (replacing it) and returns the file opened
    /// for reading from its start; the caller disposes it.
    /// </summary>
    public static async Task<Stream> SaveTo(this Stream stream, string path)
    {
        using (var file = File.Create(path))
        {
            await stream.CopyToAsync(file).ConfigureAwait(false);
        }

        return File.OpenRead(path);
    }
}

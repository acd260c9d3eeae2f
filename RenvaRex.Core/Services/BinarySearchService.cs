namespace RenvaRex.Core.Services;

/// <summary>
/// Finds the highest compression quality (1..100) whose output fits the byte budget by binary
/// search. Without a budget the full quality is used; when even quality 1 is too big, its output
/// is returned as the smallest one possible. Rejected streams are disposed; progress goes from 0
/// to 1 as the search narrows.
/// </summary>
public class BinarySearchService : IBinarySearchService
{
    private const int MinQuality = 1;
    private const int MaxQuality = 100;

    public async Task<Stream> SearchBestImage(long? maxBytesSize, CancellationToken cancellationToken,
        Action<float> progressCallback,
        Func<int, Task<Stream>> compress)
    {
        progressCallback?.Invoke(0f);

        var best = await compress(MaxQuality);
        if (maxBytesSize == null || best == null || best.Length <= maxBytesSize)
        {
            progressCallback?.Invoke(1f);
            return best;
        }

        best.Dispose();
        best = null;

        var low = MinQuality;
        var high = MaxQuality - 1;
        var steps = 0;
        var totalSteps = (int)Math.Ceiling(Math.Log2(MaxQuality));

        while (low <= high)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var quality = (low + high) / 2;
            var candidate = await compress(quality);
            progressCallback?.Invoke(Math.Min(1f, ++steps / (float)totalSteps));

            if (candidate != null && candidate.Length <= maxBytesSize)
            {
                best?.Dispose();
                best = candidate;
                low = quality + 1;
            }
            else
            {
                candidate?.Dispose();
                high = quality - 1;
            }
        }

        best ??= await compress(MinQuality);
        progressCallback?.Invoke(1f);

        return best;
    }
}

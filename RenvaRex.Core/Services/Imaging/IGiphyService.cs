/*
 * Declares asynchronous Giphy queries: trending search terms, GIF and sticker search, phrase
 * translation, trending lists, and lookup by one id or by many. GIFs and stickers have parallel
 * methods that take the same parameter class, so a change to one side usually needs its twin, and
 * every call accepts a CancellationToken.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Services.Imaging.Giphy;

namespace RenvaRex.Core.Services.Imaging;

public interface IGiphyService
{
    Task<GiphyStringResult> TrendingSearchTermsAsync(CancellationToken cancellationToken);

    Task<GiphySearchResult> GifSearchAsync(SearchParameter searchParameter, CancellationToken cancellationToken);

    Task<GiphySearchResult> StickerSearchAsync(SearchParameter searchParameter, CancellationToken cancellationToken);

    /// <summary>
    /// Translation returns a GiphyIdResult, the same single-item type as GetGifByIdAsync, while
    /// searches and trending lists return GiphySearchResult.
    /// </summary>
    Task<GiphyIdResult> TranslateIntoGifAsync(TranslateParameter translateParameter, CancellationToken cancellationToken);

    Task<GiphyIdResult> TranslateIntoStickerAsync(TranslateParameter translateParameter, CancellationToken cancellationToken);

    Task<GiphySearchResult> TrendingGifsAsync(TrendingParameter trendingParameter, CancellationToken cancellationToken);

    Task<GiphySearchResult> TrendingStickersAsync(TrendingParameter trendingParameter, CancellationToken cancellationToken);

    Task<GiphyIdResult> GetGifByIdAsync(string id, CancellationToken cancellationToken);

    Task<GiphyIdsResult> GetGifsByIdsAsync(IEnumerable<string> ids, CancellationToken cancellationToken);
}

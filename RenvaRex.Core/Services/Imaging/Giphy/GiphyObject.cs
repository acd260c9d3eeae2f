/*
 * Holds the JSON shapes for Giphy API responses, which Newtonsoft.Json fills in, along with the
 * parameter objects used to build requests. The image renditions build on each other in layers:
 * every one has url, width and height; sized ones add a byte size; WebP ones add a webp link and
 * its size; MP4 ones add an mp4 link and its size. Each concrete rendition class only chooses
 * which layer it inherits. Numeric-looking values such as width and size are kept as strings,
 * exactly as they arrive in the JSON. The result wrappers pair the payload with the shared meta
 * block.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RenvaRex.Core.Services.Imaging.Giphy
{
	public abstract class BaseGiphyImage
	{
		[JsonProperty("url")]
		public string Url { get; set; }
		[JsonProperty("width")]
		public string Width { get; set; }
		[JsonProperty("height")]
		public string Height { get; set; }
	}

	public abstract class SizedGiphyImage : BaseGiphyImage
	{
		[JsonProperty("size")]
		public string Size { get; set; }
	}

	public abstract class WebPGiphyImage : SizedGiphyImage
	{
		[JsonProperty("webp")]
		public string Webp { get; set; }
		[JsonProperty("webp_size")]
		public string WebpSize { get; set; }
	}

	public abstract class Mp4GiphyImage : WebPGiphyImage
	{
		[JsonProperty("mp4")]
		public string Mp4 { get; set; }
		[JsonProperty("mp4_size")]
		public string Mp4Size { get; set; }
	}

	public class Downsized : SizedGiphyImage { }
	public class DownsizedLarge : SizedGiphyImage { }
	public class DownsizedStill : BaseGiphyImage { }
	public class FixedHeight : Mp4GiphyImage { }
	public class FixedHeightDownsampled : WebPGiphyImage { }
	public class FixedHeightSmall : WebPGiphyImage { }
	public class FixedHeightSmallStill : BaseGiphyImage { }
	public class FixedHeightStill : BaseGiphyImage { }
	public class FixedWidth : Mp4GiphyImage { }
	public class FixedWidthDownsampled : WebPGiphyImage { }
	public class FixedWidthSmall : WebPGiphyImage { }
	public class FixedWidthSmallStill : BaseGiphyImage { }
	public class FixedWidthStill : BaseGiphyImage { }
	public class OriginalStill : BaseGiphyImage { }
	public class Original : Mp4GiphyImage
	{
		[JsonProperty("frames")]
		public string Frames { get; set; }
	}

	/// <summary>
	/// Status block sent with every response; HttpStatus reads the JSON "status" number.
	/// </summary>
	public class Meta
	{
		[JsonProperty("status")]
		public int HttpStatus { get; set; }
		[JsonProperty("msg")]
		public string Message { get; set; }
		[JsonProperty("response_id")]
		public string ResponseId { get; set; }
	}

	/// <summary>
	/// Paging details for search results. Offset plus Count gives the start of the next page, for
	/// example offset 25 and count 25 leads to 50.
	/// </summary>
	public class Pagination
	{
		[JsonProperty("total_count")]
		public int TotalCount { get; set; }
		[JsonProperty("count")]
		public int Count { get; set; }
		[JsonProperty("offset")]
		public int Offset { get; set; }
	}

	/// <summary>
	/// Turns a Rating into the text value placed in the request query.
	/// </summary>
	public static class RatingExtensions
	{
		public static string ToFriendlyString(this Rating me)
		{
			switch (me)
			{
				// None and any value not listed both map to an empty string, so no rating filter
				// is sent.
				case Rating.None:
					return "";
				case Rating.Y:
					return "y";
				case Rating.G:
					return "g";
				case Rating.Pg:
					return "pg";
				case Rating.Pg13:
					return "pg-13";
				case Rating.R:
					return "r";
				default:
					return "";
			}
		}
	}

	/// <summary>
	/// Limit starts at 25 when the caller does not set it. Rating starts at its default enum value.
	/// </summary>
	public class SearchParameter : ISearchParameter
	{
		public string Query { get; set; }
		public int Offset { get; set; }

		public int Limit { get; set; } = 25;
		public Rating Rating { get; set; }
		public string Format { get; set; }
	}

	public class TranslateParameter : ITranslateParameter
	{
		public string Phrase { get; set; }
		public Rating Rating { get; set; }
		public string Format { get; set; }
	}

	/// <summary>
	/// Uses the same default page size of 25 as SearchParameter.
	/// </summary>
	public class TrendingParameter : IOffsetLimitParameter
	{
		public int Offset { get; set; }
		public int Limit { get; set; } = 25;
		public Rating Rating { get; set; }
		public string Format { get; set; }
	}

	public class IdsParameter : IIdParameter
	{
		public IEnumerable<string> Ids { get; set; }
	}

	/// <summary>
	/// Wrapper for a single item looked up by id. GiphyIdsResult is the form used for several ids.
	/// </summary>
	public class GiphyIdResult
	{
		[JsonProperty("data")]
		public GiphyMedia Data { get; set; }
		[JsonProperty("meta")]
		public Meta Meta { get; set; }
	}

	public class GiphyIdsResult
	{
		[JsonProperty("data")]
		public List<GiphyMedia> Data { get; set; }
		[JsonProperty("meta")]
		public Meta Meta { get; set; }
	}

	public class GiphyStringResult
	{
		[JsonProperty("data")]
		public List<string> Data { get; set; }
		[JsonProperty("meta")]
		public Meta Meta { get; set; }
	}

	public class GiphySearchResult
	{
		[JsonProperty("data")]
		public List<GiphyMedia> Data { get; set; }
		[JsonProperty("meta")]
		public Meta Meta { get; set; }
		[JsonProperty("pagination")]
		public Pagination Pagination { get; set; }
	}
}

using Newtonsoft.Json;

namespace RenvaRex.Core.Services.Imaging.Giphy
{
	/// <summary>
	/// One GIF or sticker as Giphy returns it.
	/// </summary>
	public class GiphyMedia
	{
		private const string MediaBase = "https://media.giphy.com/media/";

		[JsonProperty("id")]
		public string Id { get; set; }

		/// <summary>
		/// The animated GIF rendition; null without an id.
		/// </summary>
		public string GetGiphyUrl() => string.IsNullOrEmpty(Id) ? null : $"{MediaBase}{Id}/giphy.gif";

		/// <summary>
		/// The still (first frame) rendition; null without an id.
		/// </summary>
		public string GetStillGiphyUrl() => string.IsNullOrEmpty(Id) ? null : $"{MediaBase}{Id}/giphy_s.gif";
	}
}

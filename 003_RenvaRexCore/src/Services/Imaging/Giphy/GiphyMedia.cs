using Newtonsoft.Json;

namespace RenvaRex.Core.Services.Imaging.Giphy
{
	/// <summary>
	/// One GIF or sticker as Giphy returns it.
	/// </summary>
	public class GiphyMedia
	{
		[JsonProperty("id")]
		public string Id { get; set; }
	}
}

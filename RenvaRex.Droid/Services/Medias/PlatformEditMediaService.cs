using System;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.ViewModels.Medias;

namespace RenvaRex.Droid.Services.Medias
{
	/// <summary>
	/// Editing from the media selector. Android crops photos (uCrop) and trims videos from the
	/// media picker's own view, which gets the editors' results; the selector has no such view,
	/// so here every edit ends with no edited media (null) and the selection keeps the original.
	/// </summary>
	public class PlatformEditMediaService : IPlatformEditMediaService
	{
		public Task<Media> EditVideo(Media originalMedia, TimeSpan? maxDuration) => Task.FromResult<Media>(null);

		public Task<Media> EditImage(Media originalMedia, AspectRatio aspectRatio) => Task.FromResult<Media>(null);
	}
}

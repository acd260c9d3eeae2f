/*
 * Binds the Android video player to the shared playback service and a native surface.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Droid.Utilities.Images;

namespace RenvaRex.Droid.Controls.Medias
{
	public class VideoPlayer : BaseVideoPlayer<VideoPlayerItem,NativePlayer>, IVideoPlayer
	{
		public VideoPlayer(INativeSurface<VideoPlayerItem,NativePlayer> nativeSurface) : base(VideoPlaybackService.Instance,nativeSurface)
		{

		}

		/// <summary>
		/// Explicit interface member that forwards to the base SetVideo.
		/// </summary>
		void IVideoPlayer.SetVideo(VideoPlayerItem video)
		{
			base.SetVideo(video);
		}
	}
}

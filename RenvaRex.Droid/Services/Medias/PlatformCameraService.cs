/*
 * Opens the system camera app for a photo or video and turns the captured item into Media through
 * MediaStoreReader. Below Android 13 (Tiramisu), storage write permission is required first;
 * without it the methods return null. A photo is written into a MediaStore row created before
 * launch and deleted again if the capture is not OK. A video's location comes from the result
 * intent.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using AndroidX.Core.Content;
using AndroidX.Core.Content.PM;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.ViewModels.Medias.Helpers;
using RenvaRex.Droid.Services.MediaUploader.Helpers;
using RenvaRex.Droid.Utilities;
using Java.IO;

namespace RenvaRex.Droid.Services.Medias
{
	public class PlatformCameraService : IPlatformCameraService
	{
		private readonly IMediaPermissionsService _mediaPermissionsService;

		public PlatformCameraService(IMediaPermissionsService mediaPermissionsService)
		{
			_mediaPermissionsService = mediaPermissionsService;
		}

		public async Task<Media?> TakePhotoAsync(CancellationToken aliveToken)
		{
			// The permission check only runs below API 33. On newer versions it is skipped.
			if (Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu && !await _mediaPermissionsService.CanWriteToStorage())
				return null;

			var uri = CreateMediaUri(MediaTypes.Photo);
			var intent = new Intent(MediaStore.ActionImageCapture);
			// ExtraOutput tells the camera app to write the full image into the pre-created row
			// instead of returning a thumbnail.
			intent.PutExtra(MediaStore.ExtraOutput, uri);

			var result = await PlatformActivtyLauncher.StartActivityForResult(intent);
			// Cancelled or failed captures return null, after removing the entry they left empty.
			if (result.Item1 != Result.Ok)
			{
				// uri is null when the MediaStore insert failed, and then there is no row to
				// delete.
				if (uri != null)
					Application.Context.ContentResolver!.Delete(uri, null, null);
				return null;
			}

			return MediaStoreReader.GetMedia(MediaTypes.Photo, uri);
		}

		public async Task<Media?> TakeVideoAsync(TimeSpan maxDuration, CancellationToken aliveToken)
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu && !await _mediaPermissionsService.CanWriteToStorage())
				return null;

			var intent = new Intent(MediaStore.ActionVideoCapture);
			// The limit is sent in whole seconds, truncated: 90.7 seconds becomes 90.
			intent.PutExtra(MediaStore.ExtraDurationLimit, (int) maxDuration.TotalSeconds);

			var result = await PlatformActivtyLauncher.StartActivityForResult(intent);
			if (result.Item1 != Result.Ok)
				return null;

			// Item2 is the result Intent. Its Data URI, possibly null, is passed on to
			// MediaStoreReader.
			var uri = result.Item2?.Data;
			return MediaStoreReader.GetMedia(MediaTypes.Video, uri);
		}

		/// <summary>
		/// Inserts an empty row into the external images or video collection and returns its
		/// content URI, or null if the insert fails.
		/// </summary>
		private Android.Net.Uri? CreateMediaUri(MediaTypes type)
		{
			var resolver = Application.Context.ContentResolver;
			var contentValues = new ContentValues();
			var collectionUri = type == MediaTypes.Photo
				? MediaStore.Images.Media.ExternalContentUri
				: MediaStore.Video.Media.ExternalContentUri;
			return resolver!.Insert(collectionUri!, contentValues);
		}
	}
}

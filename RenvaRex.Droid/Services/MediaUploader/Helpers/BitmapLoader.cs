/*
 * Turns an image file into a downscaled, orientation-corrected Android bitmap and encodes it as
 * JPEG under an optional byte limit. The public GetCompressedBitmap retries the private overload.
 * That overload holds one semaphore while it decodes through GetBitmap, passing the shared cached
 * bitmap as decode target, and then passes the result to CompressBitmap. GetBitmap first reads
 * only the bounds (GetBitmapInfo), derives a power-of-two sample size and density scaling,
 * decodes, paints transparency white and applies EXIF rotation or mirroring. Most failures are
 * logged or swallowed and come back as null instead of exceptions.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Media;
using Stream = System.IO.Stream;
using RenvaRex.Core;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
	public static class BitmapLoader
	{
		/// <summary>
		/// Sizes are (width, height) pairs. FileSize is the stored pixel size, ScaledSize is the
		/// fit-inside target in stored orientation, and FinalSize is that target after the axis
		/// swap for rotated images.
		/// </summary>
		public class AndroidImageInfo
		{
			public int RotationAngle;
			public bool IsMirrored;
			public (int, int) FileSize;
			public (int, int) ScaledSize;
			public (int, int) FinalSize;
		} 
		/// <summary>
		/// The last decoded bitmap, offered to the next decode as InBitmap so its memory can be
		/// reused; reads and writes happen under _cacheBitmapSemaphore.
		/// </summary>
		private static Bitmap _bitmapCache;
		private static SemaphoreSlim _cacheBitmapSemaphore = new SemaphoreSlim(1);
		private static LazyResolve<IBinarySearchService> _binarySearchService = new LazyResolve<IBinarySearchService>();
		public static async Task ClearCacheAsync()
		{
			using (await _cacheBitmapSemaphore.AwaitDisposableAsync())
			{
				// The Handle check keeps an already-released Java peer from being disposed twice.
				if (_bitmapCache != null && _bitmapCache.Handle != IntPtr.Zero) _bitmapCache?.Dispose();
				_bitmapCache = null;
			}
		}
		/// <summary>
		/// Makes up to `retries` attempts, 3 seconds apart, on the thread pool; a null from the
		/// inner overload counts as a failed attempt, and retries of 0 or less returns null without
		/// trying.
		/// </summary>
		public static Task<Stream> GetCompressedBitmap(string path, int width, int height, int retries, long maxBytesSize, CancellationToken cancellationToken, Action<float> progressCallback)
		{
			return Task.Run(async () => {
				int tryCount = 1;
				Stream stream = null;
				while (stream == null && tryCount <= retries)
				{
					stream = await GetCompressedBitmap(path, width, height, maxBytesSize, cancellationToken, progressCallback).ConfigureAwait(false);
					if (stream == null)
					{
						tryCount++;
						await Task.Delay(3000).ConfigureAwait(false);
					}
				}
				return stream;
			});
		}
		private static async Task<Stream> GetCompressedBitmap(string path, int width, int height, long? maxBytesSize, CancellationToken cancellationToken, Action<float> progressCallback)
		{
			try
			{
				using (await _cacheBitmapSemaphore.AwaitDisposableAsync(cancellationToken))
				{
					// The decoded bitmap is stored in the cache before compression, so the next
					// call can decode into the same memory.
					return await CompressBitmap(_bitmapCache = await GetBitmap(path, width, height, _bitmapCache).ConfigureAwait(false), maxBytesSize, cancellationToken, progressCallback);
				}
			}
			catch (Exception e) {
				RenvaRexLogger.Instance.Exception(e);
				return null;
			}
		}
		public static async Task<Stream> CompressBitmap(Bitmap bmp, long? maxBytesSize, CancellationToken cancellationToken, Action<float> progressCallback)
		{
			try
			{
				if (bmp == null) return null;
				// The quality callback encodes one JPEG per probe into a fresh stream, rewound so
				// the reader starts at byte 0; a failed or throwing encode disposes that stream
				// and yields null.
				return await _binarySearchService.Value.SearchBestImage(maxBytesSize, cancellationToken, progressCallback, async (int quality) =>
				{
					var stream = new MemoryStream();
					try
					{
						if (await bmp.CompressAsync(Bitmap.CompressFormat.Jpeg, quality, stream).ConfigureAwait(false))
						{
							stream.Seek(0, SeekOrigin.Begin);
							return stream;
						}
						stream.Dispose();
						return null;
					}
					catch
					{
						stream.Dispose();
						return null;
					}
				});
			}
			catch (Exception e) {
				RenvaRexLogger.Instance.Exception(e);
				return null;
			}
		}
		/// <summary>
		/// EXIF is read from the path, but pixels come from the opened stream, which is decoded
		/// twice (bounds, then pixels) and disposed afterwards, so it must be seekable.
		/// </summary>
		public static async Task<Bitmap> GetBitmap(string path, int width, int height, Bitmap reuseBitmap = null)
		{
			var exif = BitmapMetadataLoader.GetExifData(path);
			using (var stream = await LocalMediaResolver.OpenStreamAsync(path))
			{
				return await GetBitmap(exif, stream, width, height, reuseBitmap);
			}
		}
		public static async Task<Bitmap> GetBitmap(BitmapMetadataLoader.ExifData exif, Stream stream, int width, int height, Bitmap reuseBitmap = null)
		{
			var info = await GetBitmapInfo(exif, stream, width, height);
			if (info == null) return null;
			// Subsampling and density work together: for a 4000×3000 source with target 1000×750
			// the sample size is 2, giving 2000 wide, then InDensity 4000 over InTargetDensity
			// 2000 halves that to 1000.
			int inSampleSize = CalculateInSampleSize(info);
			var outOptionsOriginal = new BitmapFactory.Options()
			{
				InJustDecodeBounds = false,
				InSampleSize = inSampleSize,
				InScaled = true,
				InMutable = true,
				InPreferredConfig = Bitmap.Config.Argb8888,
				InDensity = info.FileSize.Item1,
				InTargetDensity = info.ScaledSize.Item1 * inSampleSize
			};
			// Only a mutable bitmap can be a decode target; DecodeFileAsync retries without it if
			// decoding into it yields null.
			if (reuseBitmap != null && reuseBitmap.IsMutable)
			{
				outOptionsOriginal.InBitmap = reuseBitmap;
			}
			var scaledBitmap = await DecodeFileAsync(stream, outOptionsOriginal);
			if (scaledBitmap == null) return null;
			EnsureWhiteBackground(scaledBitmap);
			scaledBitmap = RotateImageIfNeeded(info, scaledBitmap);
			return scaledBitmap;
		}
		/// <summary>
		/// Clamps the axis that overshoots its request more and derives the other from the aspect
		/// ratio, never upscaling: 4000×3000 into 1000×1000 gives deltas 3000 and 2000, so width
		/// 1000 and height 750, both truncated to int.
		/// </summary>
		public static (int width, int height) GetFitInsideSize(float sizeWidth, float sizeHeight, float requestedSizeWidth, float requestedSizeHeight)
		{
			var aspectRatio = sizeWidth / sizeHeight;


			var delta_width = sizeWidth - requestedSizeWidth;
			var delta_height = sizeHeight - requestedSizeHeight;

			float calulatedWidth, calulatedHeight;

			if (delta_width > delta_height)
			{
				calulatedWidth = Math.Min(requestedSizeWidth, sizeWidth);
				calulatedHeight = calulatedWidth / aspectRatio;
				return ((int)calulatedWidth, (int)calulatedHeight);
			}
			else
			{
				calulatedHeight = Math.Min(requestedSizeHeight, sizeHeight);
				calulatedWidth = calulatedHeight * aspectRatio;
				return ((int)calulatedWidth, (int)calulatedHeight);
			}
		}

		/// <summary>
		/// A bounds-only decode fills OutWidth and OutHeight without allocating pixels. The request
		/// is swapped for sideways EXIF orientations because the bounds are in stored orientation.
		/// IO and out-of-memory errors return null.
		/// </summary>
		private static async Task<AndroidImageInfo> GetBitmapInfo(BitmapMetadataLoader.ExifData exif, Stream stream, int requestedWidth, int requestedHeight)
		{
			try
			{
				var sourceImage = new BitmapFactory.Options { InJustDecodeBounds = true };

				using (await BitmapFactory.DecodeStreamAsync(stream, new Rect(), sourceImage))
				{
					if (exif.IsWidthAndHeightInverted)
					{
						var tempHeight = requestedHeight;
						requestedHeight = requestedWidth;
						requestedWidth = tempHeight;
					}

					var (scaledWidth, scaledHeight) = GetFitInsideSize(sourceImage.OutWidth, sourceImage.OutHeight, requestedWidth, requestedHeight);
					
					return new AndroidImageInfo()
					{
						RotationAngle = exif.OrientationDegress,
						IsMirrored = exif.IsMirrored,
						FileSize = (sourceImage.OutWidth, sourceImage.OutHeight),
						ScaledSize = (scaledWidth, scaledHeight),
						FinalSize = exif.IsWidthAndHeightInverted ? (scaledHeight, scaledWidth) : (scaledWidth, scaledHeight)
					};
				}
			}
			catch (Java.IO.IOException)
			{
				return null;
			}
			catch (Java.Lang.OutOfMemoryError)
			{
				return null;
			}
		}

		/// <summary>
		/// DstOver paints white beneath existing pixels, so transparent areas turn white before
		/// JPEG encoding drops alpha; this relies on the decode options making the bitmap mutable.
		/// </summary>
		private static void EnsureWhiteBackground(Bitmap scaledBitmap)
		{
			if (scaledBitmap.HasAlpha)
			{
				using (Canvas canvas = new Canvas(scaledBitmap))
				{
					canvas.DrawColor(Color.White, PorterDuff.Mode.DstOver);
				}
			}
		}

		/// <summary>
		/// The stream is rewound before every attempt. On out-of-memory, both the .NET and Java
		/// collectors run and the decode is tried once more with the same options, and any other
		/// exception gives null.
		/// </summary>
		private static async Task<Bitmap> DecodeFileAsync(Stream stream, BitmapFactory.Options options)
		{
			try
			{
				stream.Position = 0;
				var scaledBitmap = await BitmapFactory.DecodeStreamAsync(stream, new Rect(), options);
				if (scaledBitmap == null)
				{
					options.InBitmap = null;
					stream.Position = 0;
					scaledBitmap = await BitmapFactory.DecodeStreamAsync(stream, new Rect(), options);
				}
				return scaledBitmap;
			}
			catch (Java.Lang.OutOfMemoryError)
			{
				System.GC.Collect();
				Java.Lang.JavaSystem.Gc();
				try
				{
					stream.Position = 0;
					return await BitmapFactory.DecodeStreamAsync(stream, new Rect(), options);
				}
				catch (Java.Lang.OutOfMemoryError e)
				{
					RenvaRexLogger.Instance.Exception(new Exception($"OOM Exception. options.OutWidth = {options.OutWidth}, options.OutHeight = {options.OutHeight}", e));
					return null;
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the input unchanged when it already fits; otherwise the input is disposed in
		/// finally whether scaling succeeds or not, so callers must not touch it afterwards.
		/// </summary>
		public static Bitmap ResizeBitmap(Bitmap bitmap, int requestWidth = int.MaxValue, int requestHeight = int.MaxValue)
		{
			if (bitmap == null || (bitmap?.Height <= requestHeight && bitmap?.Width <= requestWidth)) return bitmap;
			var (scaledWidth, scaledHeight) = GetFitInsideSize(bitmap.Width, bitmap.Height, requestWidth, requestHeight);
			try
			{
				return Bitmap.CreateScaledBitmap(bitmap, scaledWidth, scaledHeight, false);
			}
			catch (Java.Lang.OutOfMemoryError)
			{
				System.GC.Collect();
				Java.Lang.JavaSystem.Gc();
				try
				{
					return Bitmap.CreateScaledBitmap(bitmap, scaledWidth, scaledHeight, false);
				}
				catch (Java.Lang.OutOfMemoryError e)
				{
					RenvaRexLogger.Instance.Exception(new Exception($"OOM Exception. Rotate width = {bitmap.Width}, height = {bitmap.Height}", e));
					return null;
				}
			}
			finally{
				bitmap?.Dispose();
			}
		}
		/// <summary>
		/// Builds a new filtered bitmap from the matrix and leaves the source undisposed, with the
		/// same GC-and-retry handling for out-of-memory as the other helpers.
		/// </summary>
		static Bitmap RotateImageIfNeeded(AndroidImageInfo info, Bitmap bitmap)
		{
			if (info.RotationAngle == 0 && !info.IsMirrored)
				return bitmap;

			var matrix = GetRotationMatrix(info, bitmap);

			try
			{
				return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
			}
			catch (Java.Lang.OutOfMemoryError)
			{

				System.GC.Collect();
				Java.Lang.JavaSystem.Gc();
				try
				{
					return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
				}
				catch (Java.Lang.OutOfMemoryError e)
				{
					RenvaRexLogger.Instance.Exception(new Exception($"OOM Exception. Rotate width = {bitmap.Width}, height = {bitmap.Height}", e));
					return null;
				}
			}
		}

		/// <summary>
		/// Post operations apply in order: a horizontal flip, a shift right by w to bring the
		/// flipped content back to positive x, then the EXIF rotation; w is the height for 90 and
		/// 270 degrees.
		/// </summary>
		static Matrix GetRotationMatrix(AndroidImageInfo info, Bitmap bitmap)
		{
			var matrix = new Matrix();

			var degrees = info.RotationAngle;
			if (info.IsMirrored)
			{
				var w = degrees == 180 || degrees == 0 ? bitmap.Width : bitmap.Height;
				matrix.PostScale(-1, 1);
				matrix.PostTranslate(w, 0);
			}

			if (degrees != 0)
				matrix.PostRotate(degrees);

			return matrix;
		}

		/// <summary>
		/// Doubles the sample size while both halved source dimensions divided by it still exceed
		/// the target. For 4000×3000 to 1000×750, 2000 &gt; 1000 and 1500 &gt; 750 give 2, then
		/// 1000 is not greater than 1000, so the result is 2; a source that already fits stays at
		/// 1.
		/// </summary>
		public static int CalculateInSampleSize(AndroidImageInfo info)
		{
			var height = info.FileSize.Item2;
			var width = info.FileSize.Item1;

			var reqWidth = info.ScaledSize.Item1;
			var reqHeight = info.ScaledSize.Item2;


			int inSampleSize = 1;
			int halfHeight = 0;
			int halfWidth = 0;
			try
			{
				if (height > reqHeight || width > reqWidth)
				{
					halfHeight = height / 2;
					halfWidth = width / 2;

					while ((halfHeight / inSampleSize) > reqHeight && (halfWidth / inSampleSize) > reqWidth)
					{
						inSampleSize *= 2;
					}

				}
			}
			catch (System.Exception e)
			{
				// Logs the intermediate values and still returns the sample size reached so far.
				var fullException = new Exception($"inSampleSize={inSampleSize},reqWidth={reqWidth},reqHeight{reqHeight},halfHeight={halfHeight},halfWidth={halfWidth}", e);
				RenvaRexLogger.Instance.Exception(fullException);
			}
			return inSampleSize;
		}
	} 
}

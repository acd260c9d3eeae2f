/*
 * Supplies Google Maps tiles by downloading each one from a URL built from a template, sending the
 * stored token as a bearer Authorization header. GetTile returns null when no template is set,
 * when both zoom bounds are zero, or when the zoom lies outside MinZoom to MaxZoom. Otherwise it
 * fills the template with zoom, x, y and a quality factor taken from screen density. When the
 * stored token is not valid and no refresh is running, it starts a background refresh but still
 * downloads with the current token. Any failure is logged with the URL, and the method returns the
 * tile variable, which is null unless the tile was already built.
 */
using Android;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Net;
using Android.Runtime;
using Android.Util;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;

namespace RenvaRex.Droid.Controls.Maps
{
	// Tile provider for pins
	public class FAMapPinsAuthTilesProvider : Java.Lang.Object, ITileProvider
	{
		private int _tileWidth;
		private int _tileHeight;
		/// <summary>
		/// Set while a background token refresh runs so that GetTile does not start another one,
		/// and cleared in that task's finally block.
		/// </summary>
		private bool _isRefreshing;

		public string UrlTemplate { get; set; }
		public int MinZoom { get; set; }
		public int MaxZoom { get; set; }
		public System.Action<int, int, int> OnTileLoaded { get; set; }


		private readonly LazyResolve<ITokenService> _tokenService = new LazyResolve<ITokenService>();
		private readonly LazyResolve<ILog> _log = new LazyResolve<ILog>();

		public FAMapPinsAuthTilesProvider(int width, int height)
		{
			_tileWidth = width;
			_tileHeight = height;
		}

		public Tile GetTile(int x, int y, int zoom)
		{
			Tile ba = null;
			string url = null;
			try
			{
				// Check template exists
				if (System.String.IsNullOrEmpty(UrlTemplate) || (MinZoom == 0 && MaxZoom == 0) || !CheckTileExists(x, y, zoom))
				{
					return null;
				}

				// Placeholders {0} to {3} receive zoom, x, y and quality, and invariant culture
				// keeps the numbers formatted the same on any device locale; for example zoom 12,
				// x 2048, y 1361 on a 480 dpi screen gives {3} = 2.
				url = System.String.Format(CultureInfo.InvariantCulture, this.UrlTemplate, zoom, x, y, GetQuality());

				var token = _tokenService.Value.GetStoredToken();

				// Refresh if needed
				if (!_tokenService.Value.IsStoredTokenValid() && !_isRefreshing)
				{
					// The refresh is not awaited, so this tile is still requested with the token
					// read above.
					Task.Run(async () =>
					{
						try
						{
							_isRefreshing = true;
							await _tokenService.Value.RefreshTokenRequest(token, CancellationToken.None);
						}
						catch (Exception ex)
						{
							_log.Value.Exception(ex);
						}
						finally
						{
							_isRefreshing = false;
						}
					});
				}

				// Load tile using WebClient and set authorization header
				using (WebClient client = new WebClient())
				{
					client.Headers.Add("Authorization", "Bearer " + token);

					var responseData = client.DownloadData(url);

					// A null or empty body builds no tile, so null is returned.
					if (responseData != null && responseData.Length > 0)
					{
						ba = new Tile(_tileWidth, _tileHeight, responseData);
					}
				}

				return ba;
			}
			catch (Exception ex)
			{
				// EXCEPTION!
				_log.Value.Exception(new System.Exception("Problem with url " + url, ex));
				return ba;
			}
		}

		private double GetQuality()
		{
			// Maps screen density to a scale factor: up to 240 dpi gives 1, up to 480 gives 2, up
			// to 560 gives 3, and anything denser gives 4.
			DisplayMetrics displayMetrics = Android.App.Application.Context.Resources.DisplayMetrics;
			int densityDpi = (int)displayMetrics.DensityDpi;

			if (densityDpi <= (int)DisplayMetricsDensity.High)
			{
				return 1;
			}
			else if (densityDpi <= (int)DisplayMetricsDensity.Xxhigh)
			{
				return 2;
			}
			else if (densityDpi <= (int)DisplayMetricsDensity.D560)
			{
				return 3;
			}

			return 4;
		}

		// Check if zoom is within options
		private bool CheckTileExists(int x, int y, int zoom)
		{
			var minZoom = this.MinZoom;
			var maxZoom = this.MaxZoom;

			// Both bounds are inclusive, so with MinZoom 10 and MaxZoom 18, zoom 18 passes and
			// zoom 19 fails; x and y are not examined.
			if (zoom < minZoom || zoom > maxZoom)
			{
				return false;
			}

			return true;
		}

	}
}

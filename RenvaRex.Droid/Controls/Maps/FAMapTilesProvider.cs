/*
 * Supplies map tile URLs to the Google Maps tile overlay by filling UrlTemplate with zoom, x, y
 * and a quality factor based on screen density. GetTileUrl returns null, which gives no tile, in
 * three cases: MyPostsOnly is set, the template is empty, or the zoom falls outside
 * MinZoom..MaxZoom. Otherwise it raises OnTileLoaded and returns the URL. OnUpdateDiagnostics gets
 * a text line on every request, including rejected ones.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Gms.Maps.Model;
using Android.Runtime;
using Android.Util;
using Java.Net;

namespace RenvaRex.Droid.Controls.Maps
{
    public class FAMapTilesProvider : UrlTileProvider
    {
        public string UrlTemplate { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }

        public bool MyPostsOnly { get; set; }

        public bool ShouldLoad { get; set; }

        public Action<int, int, int> OnTileLoaded { get; set; }

        public Action<string> OnUpdateDiagnostics { get; set; }

        public FAMapTilesProvider(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FAMapTilesProvider(int width, int height) : base(width, height)
        {
        }

        public override URL GetTileUrl(int x, int y, int zoom)
        {

            if (string.IsNullOrEmpty(UrlTemplate) || MyPostsOnly)
            {
                OnUpdateDiagnostics?.Invoke(MyPostsOnly ? "My Posts" : "UrlTemplate null");

                return null;
            }

            var quality = GetQuality();
            // Placeholders {0} to {3} take zoom, x, y and quality in that order. The invariant
            // culture keeps the number formatting independent of the device locale.
            var urlString = string.Format(CultureInfo.InvariantCulture, UrlTemplate, zoom, x, y, quality);
            OnUpdateDiagnostics?.Invoke($"Z: {zoom} - X: {x} - Y: {y} - Q: {quality}, D: {Application.Context.Resources.DisplayMetrics.DensityDpi}");

            // The range check runs after the diagnostics line, so out-of-range requests are still
            // reported.
            if (!CheckTileExists(x, y, zoom))
            {
                return null;
            }

            OnTileLoaded?.Invoke(zoom, x, y);

            return new URL(urlString);
        }

        /// <summary>
        /// Maps screen density to a tile scale: up to 240 dpi gives 1, up to 480 gives 2, up to 560
        /// gives 3, and anything above gives 4. For example, a 420 dpi phone gets 2.
        /// </summary>
        private double GetQuality()
        {
            var metrics = Application.Context.Resources.DisplayMetrics;
            if (metrics.DensityDpi <= DisplayMetricsDensity.High)
            {
                return 1d;
            }

            if (metrics.DensityDpi <= DisplayMetricsDensity.Xxhigh)
            {
                return 2d;
            }

            if (metrics.DensityDpi <= DisplayMetricsDensity.D560)
            {
                return 3d;
            }

            return 4d;
        }

        private bool CheckTileExists(int x, int y, int zoom)
        {
            // Both bounds are inclusive. With MinZoom and MaxZoom left at 0, only zoom 0 passes.
            return (zoom >= MinZoom) && (zoom <= MaxZoom);
        }
    }
}

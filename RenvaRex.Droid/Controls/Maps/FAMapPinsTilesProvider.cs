/*
 * Supplies Google Maps tile URLs for a pin overlay by filling UrlTemplate with zoom, x, y and a
 * quality factor derived from screen density. GetTileUrl formats the URL and reports a diagnostics
 * string. It returns null unless the zoom lies within MinZoom..MaxZoom and the template contains
 * "types=". Only then does it raise OnTileLoaded and build the URL.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Gms.Maps.Model;
using Java.Net;
using Application = Android.App.Application;

namespace RenvaRex.Droid.Controls.Maps
{
    public class FAMapPinsTilesProvider : UrlTileProvider
    {
        /// <summary>
        /// Composite format string where {0} is zoom, {1} x, {2} y and {3} the quality factor,
        /// formatted with invariant culture.
        /// </summary>
        public string UrlTemplate { get; set; }

        /// <summary>
        /// Both zoom bounds are inclusive; left at their default 0, only zoom 0 gets tiles.
        /// </summary>
        public int MinZoom { get; set; }

        public int MaxZoom { get; set; }
        
        public Action<int, int, int> OnTileLoaded { get; set; }
        
        public Action<string> OnUpdateDiagnostics { get; set; }

        public FAMapPinsTilesProvider(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FAMapPinsTilesProvider(int width, int height) : base(width, height) { }

        /// <summary>
        /// A null return means the map draws no tile at that position.
        /// </summary>
        public override URL GetTileUrl(int x, int y, int zoom)
        {
            if (string.IsNullOrEmpty(UrlTemplate))
            {
                return null;
            }
            
            var quality = GetQuality();
            var urlTemplate = string.Format(CultureInfo.InvariantCulture, UrlTemplate, zoom, x, y, quality);
            
            OnUpdateDiagnostics?.Invoke($"Z: {zoom} - X: {x} - Y: {y} - Q: {quality}, D: {Application.Context.Resources.DisplayMetrics.DensityDpi}");
            
            if (!CheckTileExists(x, y, zoom) || !AnyTypeSelected(UrlTemplate))
            {
                return null;
            }
            
            OnTileLoaded?.Invoke(zoom, x, y);

            var url = new URL(urlTemplate);
            
            return url;
        }

        private bool AnyTypeSelected(string urlTemplate)
        {
            return urlTemplate.Contains("types=", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Maps density to a tile scale: up to 240 dpi gives 1, up to 480 gives 2, up to 560 gives
        /// 3, and anything higher gives 4. For example, 420 dpi yields 2.
        /// </summary>
        private double GetQuality()
        {
            var displayMetrics = Application.Context.Resources.DisplayMetrics;
            if ((int)displayMetrics.DensityDpi <= 240)
            {
                return 1;
            }
            
            if ((int)displayMetrics.DensityDpi <= 480)
            {
                return 2;
            }
            
            if ((int)displayMetrics.DensityDpi <= 560)
            {
                return 3;
            }
            
            return 4;
        }

        private bool CheckTileExists(int x, int y, int zoom)
        {
            if (zoom < MinZoom || zoom > MaxZoom)
            {

                return false;
            }

            return true;
        }
    }
}

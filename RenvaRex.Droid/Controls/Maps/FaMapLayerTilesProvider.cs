/*
 * Supplies Google Maps tile URLs by handing the stored template, the layer type, a quality level
 * from screen density and the tile coordinates to a lazily resolved URL builder. The builder's
 * async result is awaited synchronously and converted to a Java URL, or null when it returns null.
 */
using System;
using Android.App;
using Android.Gms.Maps.Model;
using Android.Util;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Maps;
using Java.Net;

namespace RenvaRex.Droid.Controls.Maps
{
    public class FAMapLayerTilesProvider : UrlTileProvider
    {
        #region Fields

        private string _urlTemplate;
        private int _layerType;

        private readonly LazyResolve<IFAMapLayerTilesUrlBuilder> _faMapLayerTilesUrlBuilder
            = new LazyResolve<IFAMapLayerTilesUrlBuilder>();
        #endregion

        #region Constructor

        /// <summary>
        /// Runtime wrapper constructor: it leaves the template null and the layer type 0.
        /// </summary>
        public FAMapLayerTilesProvider(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {

        }

        public FAMapLayerTilesProvider(int width, int height, string urlTemplate, int layerType) 
            : base(width, height)
        {
            _urlTemplate = urlTemplate;
            _layerType = layerType;
        }
        #endregion

        #region Methods

        public override URL GetTileUrl(int x, int y, int zoom)
        {
            var urlTask = _faMapLayerTilesUrlBuilder.Value.GetTileUrl(
                _urlTemplate, _layerType, GetQuality(), x, y, zoom);
            // Blocks the tile-request thread, because the override must return the URL directly.
            urlTask.Wait();
            var url = urlTask.Result;
            return url != null ? new URL(url) : null;
        }

        /// <summary>
        /// Quality limitation of images from the server.
        /// </summary>
        /// <returns> 1 = MAR 1, 2 = MAR 2, 3 = MAR 3, 4 = MAR 4 </returns>
        private int GetQuality()
        {
            DisplayMetrics displayMetrics = Application.Context.Resources.DisplayMetrics;
            // The density thresholds are 240, 480 and 560 dpi, so a 420 dpi screen gets 2 and a
            // 640 dpi screen gets 4.
            if (displayMetrics.DensityDpi <= DisplayMetricsDensity.High)
            {
                return 1;
            }
            else if (displayMetrics.DensityDpi <= DisplayMetricsDensity.Xxhigh)
            {
                return 2;
            }
            else if (displayMetrics.DensityDpi <= DisplayMetricsDensity.D560)
            {
                return 3;
            }
            return 4;
        }
        #endregion
    }
}

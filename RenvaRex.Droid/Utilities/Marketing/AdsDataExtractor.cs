/*
 * Supplies the Google Mobile Ads specifics for the shared extractor. Text fields come straight
 * from a unified NativeAd, custom-format values are read by asset key, and the main media size is
 * worked out from the image or the reported aspect ratio.
 */
using System;
using Android.Gms.Ads.NativeAd;
using Android.Graphics.Drawables;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Droid.Utilities.Marketing
{
    public class AdsDataExtractor : AdsDataExtractorCore<INativeCustomFormatAd, NativeAd>, IAdsDataExtractor
    {
        protected override string AdvertiserFor(NativeAd unified) => unified.Advertiser;

        protected override string BodyFor(NativeAd unified) => unified.Body;

        protected override string CallToActionFor(NativeAd unified) => unified.CallToAction;

        protected override string HeadlineFor(NativeAd unified) => unified.Headline;

        /// <summary>
        /// A missing icon still yields a Media, with a null MediaUri.
        /// </summary>
        protected override Media IconFor(NativeAd unified) => new Media() { MediaUri = unified.Icon?.Uri.ToString() };

        protected override string GetString(INativeCustomFormatAd custom, string key) => custom.GetText(key);
        
        /// <summary>
        /// Uses the real bitmap size when one is available; otherwise it assumes a height of 1000
        /// and scales the width by the aspect ratio, so 1.5 gives 1500x1000 and no media content
        /// gives 1000x1000. Exceptions while inspecting the drawable are swallowed so that the
        /// fallback still applies.
        /// </summary>
        protected override MediaSize MainMediaSizeFor(NativeAd unified)
        {
            float aspectRatio;
            try
            {
                if (unified?.MediaContent?.MainImage is BitmapDrawable bmDrawable &&
                    bmDrawable.Bitmap is object &&
                    bmDrawable.Bitmap.Width > 0 &&
                    bmDrawable.Bitmap.Height > 0)
                {
                    var bitmap = bmDrawable.Bitmap;
                    return new MediaSize(bitmap.Width, bitmap.Height);
                }
            }
            catch
            {
                
            }
            aspectRatio = unified.MediaContent?.AspectRatio ?? 1f;
            return new MediaSize((int)(1000f*aspectRatio), 1000);
        }
    }
}

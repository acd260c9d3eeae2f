using System;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Reads the fields shown in feed ads from the SDK's ad objects; platforms derive from this
    /// with their SDK's custom-format (TCustom) and native (TUnified) ad types. A custom-format ad
    /// carries its fields as text assets named Title, Description, CTAText, Url, UrlType,
    /// MediaUrl, MediaType, IdentityId, IdentityName, IdentityImage, IdentityType,
    /// DisallowComments, DisallowLikes and UseExternalBrowser. A native ad has the SDK's headline,
    /// body, call to action, advertiser and icon; the SDK opens its link and shows its media, and
    /// it cannot be liked or commented on. Any other ad (a banner) has no fields.
    /// </summary>
    public abstract class AdsDataExtractorCore<TCustom, TUnified> : IAdsDataExtractor
        where TCustom : class
        where TUnified : class
    {
        protected abstract string AdvertiserFor(TUnified unified);

        protected abstract string BodyFor(TUnified unified);

        protected abstract string CallToActionFor(TUnified unified);

        protected abstract string HeadlineFor(TUnified unified);

        protected abstract Media IconFor(TUnified unified);

        protected abstract string GetString(TCustom custom, string key);

        protected abstract MediaSize MainMediaSizeFor(TUnified unified);

        public string GetId(Ad ad) => ad?.ResponseId;

        public FAEntity GetIdentity(Ad ad)
        {
            if (ad?.PlatformAd is TCustom custom)
            {
                return new FAEntity
                {
                    Id = GetString(custom, "IdentityId"),
                    Description = GetString(custom, "IdentityName"),
                    Photo = new Media { MediaUri = GetString(custom, "IdentityImage") },
                    Type = Enum.TryParse(GetString(custom, "IdentityType"), out EntityType type) ? type : EntityType.Advertisement
                };
            }

            if (ad?.PlatformAd is TUnified unified)
            {
                return new FAEntity
                {
                    Description = AdvertiserFor(unified),
                    Photo = IconFor(unified),
                    Type = EntityType.Advertisement
                };
            }

            return null;
        }

        public string GetTitle(Ad ad) => Read(ad, "Title", HeadlineFor);

        public string GetDescription(Ad ad) => Read(ad, "Description", BodyFor);

        public string GetCTAText(Ad ad) => Read(ad, "CTAText", CallToActionFor);

        public string GetCTAUrl(Ad ad) => Read(ad, "Url", _ => null);

        public UrlType GetCTAType(Ad ad)
        {
            return Enum.TryParse(Read(ad, "UrlType", _ => null), out UrlType urlType) ? urlType : UrlType.External;
        }

        public bool GetDisallowComments(Ad ad) => ReadFlag(ad, "DisallowComments");

        public bool GetDisallowLikes(Ad ad) => ReadFlag(ad, "DisallowLikes");

        public bool GetUseExternalBrowser(Ad ad)
        {
            return bool.TryParse(Read(ad, "UseExternalBrowser", _ => null), out var useExternalBrowser) && useExternalBrowser;
        }

        public Media GetMainFAMedia(Ad ad)
        {
            var mediaUrl = Read(ad, "MediaUrl", _ => null);
            if (string.IsNullOrEmpty(mediaUrl))
            {
                return null;
            }

            return new Media
            {
                MediaUri = mediaUrl,
                Type = Enum.TryParse(Read(ad, "MediaType", _ => null), out MediaTypes mediaType) ? mediaType : MediaTypes.Photo
            };
        }

        public MediaSize GetMainGoogleMediaSize(Ad ad)
        {
            return ad?.PlatformAd is TUnified unified ? MainMediaSizeFor(unified) : null;
        }

        private string Read(Ad ad, string key, Func<TUnified, string> unifiedValue)
        {
            if (ad?.PlatformAd is TCustom custom)
            {
                return GetString(custom, key);
            }

            return ad?.PlatformAd is TUnified unified ? unifiedValue(unified) : null;
        }

        /// <summary>
        /// A native ad is no post of the app, so it is never liked or commented on.
        /// </summary>
        private bool ReadFlag(Ad ad, string key)
        {
            if (ad?.PlatformAd is TUnified)
            {
                return true;
            }

            return bool.TryParse(Read(ad, key, _ => null), out var flag) && flag;
        }
    }
}

/*
 * Presents an external advertisement as a forecast card; its entity type and advertisement type
 * are fixed, and the advertiser text is read from Identity.
 */
using System;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.Models.Forecast
{
    public class ForecastAdCardModel : IForecastCardModel, IPlatformAdsTrackableEntity
    {
        public EntityType Type => EntityType.Advertisement;

        public AdvertisementType? AdvertisementType => Enums.AdvertisementType.External;

        /// <summary>
        /// Null when Identity is unset, because of the null-conditional access.
        /// </summary>
        public string AdAdvertiser => Identity?.Description;

        public string ResponseId { get; set; }
        public Ad Ad { get; set; }
        public string Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string ActionText { get; set; }
        public FAEntity Identity { get; set; }
    }
}

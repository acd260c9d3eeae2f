/*
 * Turns a map style supplied as JSON into query-string parameters. A subclass overrides GetJson,
 * and the injected JSON service deserializes that text into style features. Null JSON, a null
 * result or an empty list all produce null.
 */
namespace RenvaRex.Core.Utilities
{
    using System.Collections.Generic;
    using System.Linq;

    using RenvaRex.Core.Models.Maps;
    using RenvaRex.Core.Services;

    public class BaseGoogleMapsStyle : IGoogleMapsStyle
    {
        IJsonService _jsonService;

        public BaseGoogleMapsStyle(IJsonService jsonService) {
            _jsonService = jsonService;
        }

        public virtual string GetJson()
        {
            return null;
        }

        public string GetStyleForUrl()
        {
            var json = GetJson();

            if(json == null) {
                return null;
            }

            var features = _jsonService.DeserializeObject<List<MapStyleFeature>>(json);
            if (features == null || features?.Count == 0)
            {
                return null;
            }

            // Each feature becomes "style=feature:F|element:E|key:value|..." with every "#" in the
            // key:value text turned into "0x". The features are joined by "&" and prefixed with
            // "&", so the result can be appended directly to an existing query.
            return "&"+string.Join(
                "&",
                features.Select(c => (string)$"style=feature:{c.FeatureType}|element:{c.ElementType}|{string.Join("|", c.Stylers.Select(s => string.Join("|", s.Select(i => (string)$"{i.Key}:{i.Value}")).Replace("#", "0x")))}"));
        }
    }
}

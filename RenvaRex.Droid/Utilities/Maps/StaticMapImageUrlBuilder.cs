/*
 * Turns map searches, locations, discovery items and posts into a photo Media whose URI asks the
 * static maps service for an image centred on their coordinates. Each public Build overload
 * reduces its input to a Coordinate, or to null, and hands it to the private Build, which formats
 * the URL. ToMedia wraps any URL with the image's pixel size. BuildRoadmap reuses a URI built here
 * by swapping its map type parameter, so it relies on that URI containing the satellite text
 * exactly.
 */
using System;
using System.Globalization;
using RenvaRex.Core.Configuration;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Droid.Utilities.Maps
{
    /// <summary>
    /// Static map images from the static maps service (<see cref="ApiUrls.StaticMaps"/>) with the
    /// app's maps key: a satellite view of 600x300 points at double scale, centred on the entity
    /// with a marker on it. An entity without a position has no image (null).
    /// </summary>
    public class StaticMapImageUrlBuilder : IStaticMapImageUrlBuilder
    {
        private const int Width = 600;
        private const int Height = 300;
        /// <summary>
        /// Scale multiplies the pixels the service returns: a size of 600x300 at scale 2 gives a
        /// 1200x600 image, which ToMedia reports as the media size.
        /// </summary>
        private const int Scale = 2;
        private const int Zoom = 14;
        /// <summary>
        /// BuildRoadmap searches a URI for this exact text to swap the map type, so both map type
        /// constants must keep the same "maptype=" form.
        /// </summary>
        private const string SatelliteMapType = "maptype=satellite";
        private const string RoadmapMapType = "maptype=roadmap";

        private readonly IGoogleSignedUrl _googleSignedUrl;

        public StaticMapImageUrlBuilder(IGoogleSignedUrl googleSignedUrl)
        {
            _googleSignedUrl = googleSignedUrl;
        }

        public Media Build(MapSearchModel model) => Build(model?.LocationInfo?.Coordinates);

        public Media Build(Location location) => location == null ? null : Build(new Coordinate(location.Latitude, location.Longitude));

        public Media Build(DiscoveryItem item) => Build(item?.LocationInfo?.Coordinates);

        /// <summary>
        /// A post is checked through HasLocation before its coordinates are read, so a post whose
        /// HasLocation is false gives null even if it carries coordinates.
        /// </summary>
        public Media Build(PostBase post) => post?.HasLocation == true ? Build(post.LocationInfo.Coordinates) : null;

        public Media BuildRoadmap(Media photo)
        {
            if (photo?.MediaUri == null)
            {
                return null;
            }

            // Replace changes every occurrence; a URI without the satellite text keeps its URI but
            // still comes back as a new Media with the same size.
            return ToMedia(photo.MediaUri.Replace(SatelliteMapType, RoadmapMapType));
        }

        private Media Build(Coordinate coordinate)
        {
            if (coordinate == null)
            {
                return null;
            }

            // The invariant culture keeps the decimal separator a period on any device locale; up
            // to six decimals are kept and trailing zeros dropped, so 51.5 and -0.1275 give
            // "51.5,-0.1275".
            var center = string.Format(CultureInfo.InvariantCulture, "{0:0.######},{1:0.######}", coordinate.Latitude, coordinate.Longitude);
            // The center goes into the center parameter as is but is escaped for markers, so its
            // comma becomes %2C there; the key is escaped as well.
            var url = $"{ApiUrls.StaticMaps}?center={center}&zoom={Zoom}&size={Width}x{Height}&scale={Scale}&{SatelliteMapType}" +
                $"&markers={Uri.EscapeDataString(center)}&key={Uri.EscapeDataString(_googleSignedUrl.MapApiKey)}";
            return ToMedia(url);
        }

        private static Media ToMedia(string url)
        {
            return new Media
            {
                MediaUri = url,
                Type = MediaTypes.Photo,
                Size = new MediaSize(Width * Scale, Height * Scale)
            };
        }
    }
}

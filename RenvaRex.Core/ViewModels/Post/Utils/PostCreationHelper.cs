/*
 * Fills in details of a post from the injected services: a timestamp from media metadata, distinct
 * recognized species, weather through a WeatherAdapter, and locality names. The methods share no
 * state beyond those three services.
 */
using RenvaRex.Core.Converters;
using RenvaRex.Core.Models.Fishial;
using RenvaRex.Core.Models.Gear;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaMetadata;
using RenvaRex.Core.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Post.Utils
{
    public class PostCreationHelper : IPostCreationHelper
    {
        private readonly IMediaMetadataInspectorService _mediaMetadataInspectorService;
        private readonly IWeatherService _weatherService;
        private readonly IGeographicService _geographicService;

        public PostCreationHelper(
            IMediaMetadataInspectorService mediaMetadataInspectorService,
            IWeatherService weatherService,
            IGeographicService geographicService)
        {
            _mediaMetadataInspectorService = mediaMetadataInspectorService;
            _weatherService = weatherService;
            _geographicService = geographicService;
        }

        /// <summary>
        /// Media items are checked in order, and the first Created value found wins. If none has
        /// one, or the post or its Media is null, the current time is used. Either value passes
        /// through ToKindWithoutConversion with Utc.
        /// </summary>
        public async Task<DateTime> GetPostDateTime(PostBase post)
        {
            var postDateTime = DateTime.Now.ToKindWithoutConversion(DateTimeKind.Utc);

            foreach (var media in post?.Media ?? Enumerable.Empty<Models.Imaging.Media>())
            {
                var metadata = await _mediaMetadataInspectorService.GetMetadata(media);
                if (metadata?.HasCreated() == true)
                {
                    postDateTime = metadata.Created.Value.ToKindWithoutConversion(DateTimeKind.Utc);
                    break;
                }
            }

            return postDateTime;
        }

        /// <summary>
        /// Results are flattened and non-positive accuracies dropped, leaving one entry per
        /// RenvarexData.Id. Sorting before grouping makes each group's first item its best match,
        /// so 0.9 and 0.4 for one id keep 0.9. Null input returns null.
        /// </summary>
        public IEnumerable<FishSpeciesRecognized> GetUniqueRecognizedSpecies(FishSpeciesRecognitionResult fishSpeciesRecognitionResult)
        {
            if (fishSpeciesRecognitionResult is null)
                return null;

            return
                fishSpeciesRecognitionResult.Results.SelectMany(r => r.Species)
                .Where(s => s.Accuracy > 0)
                .OrderByDescending(s => s.Accuracy)
                .GroupBy(f => f.RenvarexData.Id)
                .Select(grp => grp.FirstOrDefault());
        }

		public async Task DetectWeatherAsync(Catch post)
		{
			var cts = new System.Threading.CancellationTokenSource();
			// This needs LocationInfo.Coordinates and a CaptureDateTime whose ToDateTime has a
			// value, because .Value is read directly.
			var weatherResponse = await _weatherService.GetWeatherAsync(post.LocationInfo.Coordinates.Latitude, post.LocationInfo.Coordinates.Longitude, post.CaptureDateTime.ToDateTime().Value.ToKindWithoutConversion(DateTimeKind.Local), cts.Token);
			var adapter = new WeatherAdapter(post);
			adapter.Adapt(weatherResponse);
		}

		public async Task SetLocationInfoAsync(PostBase post)
		{
			if (post.LocationInfo?.Coordinates == null)
				return;

			var result = await _geographicService.GetLocality(post.LocationInfo.Coordinates.Latitude, post.LocationInfo.Coordinates.Longitude, false, CancellationToken.None);

			if (result == null)
				return;

			post.LocationInfo.State = result.State;
			post.LocationInfo.Country = result.Country;
			post.LocationInfo.Area = result.Area;
		}
	}
}

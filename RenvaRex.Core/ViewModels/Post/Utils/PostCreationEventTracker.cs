/*
 * Sends analytics events for the post-creation flow through the injected marketing tracker. The
 * step methods each fire one named event, some with a small parameter dictionary. TrackPostCreated
 * picks a summary builder from the post type, and that builder reads the finished post. The
 * builders add only parameters that have usable values, then always add a visibility string. Gear
 * is split into bait and other gear by category id, and each item is turned into a readable name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.Medias;

namespace RenvaRex.Core.ViewModels.Post.Utils;

public class PostCreationEventTracker : IPostCreationEventTracker
{
    private readonly IMarketingTracker _marketingTracker;

    public PostCreationEventTracker(IMarketingTracker marketingTracker)
    {
        _marketingTracker = marketingTracker;
    }

    /// <summary>
    /// Post types other than Catch and FishingSpot match no case, so nothing is sent for them.
    /// </summary>
    public void TrackPostCreated(IPostState state)
    {
        switch (state.PostType)
        {
            case AddPostTypes.Catch:
                TrackCatchCreated(state);
                break;
            case AddPostTypes.FishingSpot:
                TrackFishingSpotCreated(state);
                break;
        }
    }

    public void TrackCatchLogStarted(string source)
    {
        var parameters = new Dictionary<string, object>
        {
            ["source"] = source
        };
        // The source string is passed on unchanged; it is not checked for null or empty.
        _marketingTracker.TrackEvent("catch_log_started", parameters);
    }

    public void TrackCatchLogMedia(int photoCount, int videoCount)
    {
        var parameters = new Dictionary<string, object>
        {
            ["photo_count"] = photoCount,
            ["video_count"] = videoCount
        };
        _marketingTracker.TrackEvent("catch_log_media", parameters);
    }

    public void TrackCatchLogDateTime()
    {
        // Step events with nothing to report use the TrackEvent overload that takes only a name.
        _marketingTracker.TrackEvent("catch_log_date_time");
    }

    public void TrackCatchLogPosition(string locationPrivacy)
    {
        var parameters = new Dictionary<string, object>
        {
            ["location_privacy"] = locationPrivacy
        };
        _marketingTracker.TrackEvent("catch_log_position", parameters);
    }

    public void TrackCatchLogPositionSearchUsed()
    {
        _marketingTracker.TrackEvent("catch_log_postition_search_used");
    }

    public void TrackCatchLogReportUnlabeledWater(bool skipped)
    {
        var parameters = new Dictionary<string, object>
        {
            ["skipped"] = skipped
        };
        _marketingTracker.TrackEvent("catch_log_report_unlabeled_water", parameters);
    }

    public void TrackCatchLogSelectFishSpecies(bool aiSelected)
    {
        var parameters = new Dictionary<string, object>
        {
            ["ai_selected"] = aiSelected
        };
        _marketingTracker.TrackEvent("catch_log_select_fish_species", parameters);
    }

    public void TrackCatchLogAddMeasurements()
    {
        _marketingTracker.TrackEvent("catch_log_add_measurements");
    }

    public void TrackCatchLogSelectGearUsed(int gearCount)
    {
        var parameters = new Dictionary<string, object>
        {
            ["gear_count"] = gearCount
        };
        _marketingTracker.TrackEvent("catch_log_select_gear_used", parameters);
    }

    public void TrackCatchLogAddDetails(bool proStatsAdded)
    {
        var parameters = new Dictionary<string, object>
        {
            ["pro_stats_added"] = proStatsAdded
        };
        _marketingTracker.TrackEvent("catch_log_add_details", parameters);
    }

    private void TrackFishingSpotCreated(IPostState state)
    {
        // If the post is not a FishingSpot, including when it is null, the method returns without
        // sending an event.
        if (state.Post is not FishingSpot fishingSpot)
        {
            return;
        }

        var parameters = new Dictionary<string, object>();

        // The null-conditional operator makes a missing BodyOfWater count as empty, so the key is
        // left out instead of throwing.
        if (!string.IsNullOrEmpty(fishingSpot.BodyOfWater?.Description))
        {
            parameters["water_name"] = fishingSpot.BodyOfWater.Description;
        }

        if (!string.IsNullOrEmpty(fishingSpot.LocationType?.Description))
        {
            parameters["location_type"] = fishingSpot.LocationType.Description;
        }

        // Null species entries and entries with empty descriptions are dropped. For example,
        // [Pike, null, empty] becomes ["Pike"]. If nothing remains, the key is left out rather
        // than sent as an empty list.
        if (fishingSpot.FishSpecies?.Any() == true)
        {
            var speciesList = fishingSpot.FishSpecies
                .Where(s => !string.IsNullOrEmpty(s?.Description))
                .Select(s => s.Description)
                .ToList();

            if (speciesList.Any())
            {
                parameters["species"] = speciesList;
            }
        }

        // Visibility is added unconditionally, so the event always has at least this key.
        parameters["post_visibility"] = GetPostVisibility(fishingSpot.Privacy);

        _marketingTracker.TrackEvent("fishing_spot_logged", parameters);
    }

    private void TrackCatchCreated(IPostState state)
    {
        if (state.Post is not Catch catchPost)
        {
            return;
        }

        var parameters = new Dictionary<string, object>();

        // A catch has a single species, so it is sent as one string rather than as a list like the
        // fishing spot's.
        if (catchPost.FishSpecies != null && !string.IsNullOrEmpty(catchPost.FishSpecies.Description))
        {
            parameters["species"] = catchPost.FishSpecies.Description;
        }

        // A null UsedTackleGear makes the whole chain yield null, which is why the result is
        // null-checked below. Gear whose name formats to null or empty is dropped.
        var baitList = catchPost.UsedTackleGear?
            .Where(gear => IsBaitOrLure(gear))
            .Select(gear => FormatGearName(gear))
            .Where(name => !string.IsNullOrEmpty(name))
            .ToList();

        if (baitList != null && baitList.Any())
        {
            parameters["bait_used"] = baitList;
        }

        // This filter is the inverse of the bait filter, so each gear item lands in exactly one of
        // the two lists.
        var gearList = catchPost.UsedTackleGear?
            .Where(gear => !IsBaitOrLure(gear))
            .Select(gear => FormatGearName(gear))
            .Where(name => !string.IsNullOrEmpty(name))
            .ToList();

        if (gearList != null && gearList.Any())
        {
            parameters["gear_used"] = gearList;
        }

        if (!string.IsNullOrEmpty(catchPost.BodyOfWater?.Description))
        {
            parameters["water_name"] = catchPost.BodyOfWater.Description;
        }

        parameters["post_visibility"] = GetPostVisibility(catchPost.Privacy);

        _marketingTracker.TrackEvent("catch_logged", parameters);
    }

    /// <summary>
    /// Trims the manufacturer, product group and name, skips any that are blank, and joins the rest
    /// with single spaces. For example, " Acme ", null and "Spinner" give "Acme Spinner". If all
    /// three are blank it returns null, which the callers then filter out.
    /// </summary>
    private static string FormatGearName(GearSummary gear)
    {
        var parts = new List<string>();

        if (!string.IsNullOrWhiteSpace(gear.ManufacturerName))
        {
            parts.Add(gear.ManufacturerName.Trim());
        }

        if (!string.IsNullOrWhiteSpace(gear.ProductGroupName))
        {
            parts.Add(gear.ProductGroupName.Trim());
        }

        if (!string.IsNullOrWhiteSpace(gear.Name))
        {
            parts.Add(gear.Name.ToString().Trim());
        }

        return parts.Any() ? string.Join(" ", parts) : null;
    }

    /// <summary>
    /// Natural baits, lures and flies count as bait, and any other category counts as gear. The id
    /// array is built again on every call.
    /// </summary>
    private static bool IsBaitOrLure(GearSummary gear)
    {
        return new[]
        {
            TackleGearCategoryModel.NaturalBaits.Id,
            TackleGearCategoryModel.Lures.Id,
            TackleGearCategoryModel.Flies.Id
        }.Contains(gear.CategoryId);
    }

    /// <summary>
    /// A null privacy, or any type other than Public or Private, maps to "unknown".
    /// </summary>
    private static string GetPostVisibility(Models.Common.Privacy privacy)
    {
        return privacy?.Type switch
        {
            Models.Common.Privacy.PrivacyType.Public => "public",
            Models.Common.Privacy.PrivacyType.Private => "private",
            _ => "unknown"
        };
    }
}

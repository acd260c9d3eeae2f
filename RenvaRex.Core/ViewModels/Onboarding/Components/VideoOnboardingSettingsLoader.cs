/*
 * Provides fixed onboarding content and button behaviour for each OnboardingType.
 * GetOnboardingPages picks a builder per type and returns an empty list for any other type. Each
 * call builds a new list. The caller passes a page index and count to the two button methods.
 * These give "Next" on every page but the last and "Done" on the last. WaypointsImport is the
 * exception: it always shows one import label and action. Screen tracking is turned on, and given
 * a view name, only for MapModesCreation.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Maps;

namespace RenvaRex.Core.ViewModels.Onboarding.Components;

/// <summary>
/// Holds no state, so every method depends only on its arguments.
/// </summary>
public class VideoOnboardingSettingsLoader : IVideoOnboardingSettingsLoader
{
    /// <summary>
    /// The switch keeps no cached lists. Changing a returned list does not affect later calls, and
    /// types without a case get an empty list.
    /// </summary>
    public List<OnboardingPage> GetOnboardingPages(OnboardingType type) =>
        type switch
        {
            OnboardingType.DiscoverMap => GetDiscoverMapPages(),
            OnboardingType.MapModesCreation => GetMapModesPages(),
            OnboardingType.WaypointsImport => GetWaypointsImportPages(),
            _ => new List<OnboardingPage>()
        };

    /// <summary>
    /// Only MapModesCreation is tracked. This matches GetViewNameForScreenTracking, which returns
    /// an empty string for every other type.
    /// </summary>
    public bool ShouldTrack(OnboardingType type) => type == OnboardingType.MapModesCreation;

    public string GetViewNameForScreenTracking(OnboardingType type) =>
        type == OnboardingType.MapModesCreation ? "Create New Map Mode Walkthrough" : string.Empty;

    /// <summary>
    /// For other types, indexes 0 to pageCount - 2 say "Next" and any later index says "Done". For
    /// example, with pageCount 5, index 3 is "Next" and index 4 is "Done". With pageCount 0 or 1,
    /// index 0 already gives "Done".
    /// </summary>
    public string GetActionButtonText(OnboardingType type, int index, int pageCount)
    {
        // Every waypoint import page shows the same label, matching the title of that type's first
        // page.
        if (type == OnboardingType.WaypointsImport) return "Import From Files App";
        return index < pageCount - 1 ? "Next" : "Done";
    }

    /// <summary>
    /// Uses the same index rule as GetActionButtonText, so the label and the action agree. Changing
    /// one without the other would make "Next" dismiss or "Done" advance.
    /// </summary>
    public OnboardingActionType GetActionButtonType(OnboardingType type, int index, int pageCount)
    {
        if (type == OnboardingType.WaypointsImport)
            return OnboardingActionType.ExecuteAction;

        return index < pageCount - 1
            ? OnboardingActionType.Next
            : OnboardingActionType.Dismiss;
    }

    /// <summary>
    /// Two video pages. Each has a poster image URI, a streaming manifest URI built on the same
    /// base name, a square 640 by 640 size, a dominant colour for the placeholder, and no known
    /// full duration.
    /// </summary>
    private List<OnboardingPage> GetMapModesPages() =>
        new()
        {
            new OnboardingPage
            {
                // The description uses "\n\n" for paragraph breaks and "\n" before each numbered
                // step. Any line layout must keep these sequences.
                Title = "How To Customize Your Map Mode",
                Description =
                    "To customize your map view - switch between street and satellite base maps, add depth charts and water data layers, or toggle location pins to focus your fishing spots\n\nWays to customize:\n 1. Quick Actions\n 2. Filters\n 3. Map Layers & Pins",
                Media = new Media
                {
                    Type = MediaTypes.Video,
                    MediaUri = "https://media.example/api/videos/map-modes-highlights.jpg",
                    MediaStreamingUri =
                        "https://media.example/api/videos/map-modes-highlights.ism/manifest",
                    Id = "map-modes-highlights",
                    Size = new() { Width = 640, Height = 640 },
                    DominantColor = new() { A = 255, R = 168, G = 167, B = 129 },
                    VideoFullDuration = Utilities.Imaging.MediaDuration.Unavailable
                }
            },
            new OnboardingPage
            {
                Title = "How To Save Your Map Mode",
                Description =
                    "To save changes to your current map mode, tap on the Map Modes button, find your mode and tap 'Save changes'. \n\nTo keep your original mode and create a new one, tap 'Save as new map mode'.",
                Media = new Media
                {
                    Type = MediaTypes.Video,
                    MediaUri = "https://media.example/api/videos/map-modes-saving.jpg",
                    MediaStreamingUri =
                        "https://media.example/api/videos/map-modes-saving.ism/manifest",
                    Id = "map-modes-saving",
                    Size = new() { Width = 640, Height = 640 },
                    DominantColor = new() { A = 255, R = 110, G = 120, B = 98 },
                    VideoFullDuration = Utilities.Imaging.MediaDuration.Unavailable
                }
            }
        };

    /// <summary>
    /// Five video pages set up the same way as the map modes pages. The URIs carry a "-v2" suffix
    /// that the Ids do not. The last two pages share the same dominant colour.
    /// </summary>
    private List<OnboardingPage> GetDiscoverMapPages() =>
        new()
        {
            new OnboardingPage
            {
                // The Id is "introducing-map-modes" while the media file names end in "-v2". Code
                // keyed on Id sees the name without the suffix.
                Title = "Introducing Map Modes",
                Description =
                    "Revolutionize the way you scout your fishing spots by customizing your map layout and settings to match your fishing preferences.\n\nSwitch seamlessly between modes for your desired experience every time you open the map.",
                Media = new Media
                {
                    Type = MediaTypes.Video,
                    MediaUri = "https://media.example/api/videos/introducing-map-modes-v2.jpg",
                    MediaStreamingUri =
                        "https://media.example/api/videos/introducing-map-modes-v2.ism/manifest",
                    Id = "introducing-map-modes",
                    Size = new() { Width = 640, Height = 640 },
                    DominantColor = new() { A = 255, R = 98, G = 120, B = 109 },
                    VideoFullDuration = Utilities.Imaging.MediaDuration.Unavailable
                }
            },
            new OnboardingPage
            {
                Title = "Improved Layout",
                Description =
                    "We’ve made some changes to our map layout so you can easily navigate and manage filters, layers, map tools and other features. Features like Map Tools and Daily Forecasts are now conveniently located in the Map Mode Toolbar.",
                Media = new Media
                {
                    Type = MediaTypes.Video,
                    MediaUri = "https://media.example/api/videos/improved-layout-v2.jpg",
                    MediaStreamingUri =
                        "https://media.example/api/videos/improved-layout-v2.ism/manifest",
                    Id = "improved-layout",
                    Size = new() { Width = 640, Height = 640 },
                    DominantColor = new() { A = 255, R = 103, G = 125, B = 113 },
                    VideoFullDuration = Utilities.Imaging.MediaDuration.Unavailable
                }
            },
            new OnboardingPage
            {
                Title = "Better Filters",
                Description =
                    "Filtering just got easier with our new updated filters for species, catch dates, and trophy catches.\n\n 1. Tap on the filter button on the map.\n 2. Choose species, catch dates, or trophy settings.\n 3. Apply to see results instantly.",
                Media = new Media
                {
                    Type = MediaTypes.Video,
                    MediaUri = "https://media.example/api/videos/better-filters-v2.jpg",
                    MediaStreamingUri =
                        "https://media.example/api/videos/better-filters-v2.ism/manifest",
                    Id = "better-filters",
                    Size = new() { Width = 640, Height = 640 },
                    DominantColor = new() { A = 255, R = 97, G = 120, B = 109 },
                    VideoFullDuration = Utilities.Imaging.MediaDuration.Unavailable
                }
            },
            new OnboardingPage
            {
                Title = "Quick Actions",
                Description =
                    "Add shortcuts for features like Compass, Fishing Intel, Depth Charts and more for faster access while fishing.\n\n 1. Tap on the “•••” on the Map Mode you want to edit.\n 2. Tap on “Edit” and find Quick Actions.\n 3. Select/unselect which Quick Actions you want to access in your toolbar.",
                Media = new Media
                {
                    Type = MediaTypes.Video,
                    MediaUri = "https://media.example/api/videos/quick-actions-v2.jpg",
                    MediaStreamingUri =
                        "https://media.example/api/videos/quick-actions-v2.ism/manifest",
                    Id = "quick-actions",
                    Size = new() { Width = 640, Height = 640 },
                    DominantColor = new() { A = 255, R = 159, G = 178, B = 175 },
                    VideoFullDuration = Utilities.Imaging.MediaDuration.Unavailable
                }
            },
            new OnboardingPage
            {
                Title = "Create Map Modes",
                Description =
                    "Customize your map based on a target species like Trout, fishing techniques like Fly Fishing, or however you want to scout your next spot.\n\n 1. Tap on the Map Mode icon\n 2. Tap the “Create New Map Mode” button.\n 3. Name your mode (e.g. Trout Spotter).\n 4. Save your mode and start customizing.",
                Media = new Media
                {
                    Type = MediaTypes.Video,
                    MediaUri = "https://media.example/api/videos/create-map-modes-v2.jpg",
                    MediaStreamingUri =
                        "https://media.example/api/videos/create-map-modes-v2.ism/manifest",
                    Id = "create-map-modes",
                    Size = new() { Width = 640, Height = 640 },
                    DominantColor = new() { A = 255, R = 159, G = 178, B = 175 },
                    VideoFullDuration = Utilities.Imaging.MediaDuration.Unavailable
                }
            }
        };

    /// <summary>
    /// Three photo pages. MediaUri holds a bare resource name instead of a web address. Size,
    /// dominant colour, streaming URI and duration are not set.
    /// </summary>
    private List<OnboardingPage> GetWaypointsImportPages() =>
        new()
        {
            new OnboardingPage
            {
                // This title matches the action label used for every WaypointsImport page.
                Title = "Import From Files App",
                Description =
                    "Import waypoints from your device's Files app to build your fishing map collection.\n\n1. Tap on “Import From Files App” button.\n2. Locate the file you would like to import and tap it",
                Media = new Media
                {
                    Type = MediaTypes.Photo,
                    MediaUri = "waypoint_import_files",
                }
            },
            new OnboardingPage
            {
                Title = "Import From Other Apps",
                Description =
                    "Import waypoints from other mapping tools and GPS devices to centralize your favorite locations.\n\n1. Choose share or export feature in your other app or device\n2. Choose to open with RenvaRex",
                Media = new Media
                {
                    Type = MediaTypes.Photo,
                    MediaUri = "waypoint_import_apps",
                }
            },
            new OnboardingPage
            {
                Title = "Import From Email",
                Description =
                    "Import waypoints directly from email attachments to quickly add fishing spots to your maps.\n\n1. Email a GPX file to yourself as an email attachment\n2. Open the email on your device and tap the attachment to download the file\n3. Tap on the file in the devices Files app\n4. If prompted to choose an app to open the file, choose RenvaRex",
                Media = new Media
                {
                    Type = MediaTypes.Photo,
                    MediaUri = "waypoint_import_mail",
                }
            }
        };
}

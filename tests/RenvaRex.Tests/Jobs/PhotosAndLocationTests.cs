/*
 * Drives the catch-posting flow end to end against a seeded fake API and checks what the app
 * sends. In the first test a device photo is picked, the location prompt is accepted over the
 * waters list, and the photo is uploaded for species recognition. The posted catch must carry the
 * photo's coordinates, while the waters search uses the device fix. The second test opens the
 * species step directly with one photo and no recognition answer, and expects only the footer
 * offering the full list. Both follow navigation through app.Screen and Until, and read the
 * recorded HTTP traffic from app.Api.Requests.
 */
using Android.Gms.Location;
using MvvmCross.Platforms.Android.Presenters;
using RenvaRex.Core.ViewModels.FishingRegion;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.Post.Items;
using RenvaRex.Core.ViewModels.Post.Utils;

namespace RenvaRex.Tests.Jobs;

public class PhotosAndLocationTests
{
    [Fact(Timeout = 60000)]
    public async Task CatchPhotoIsRecognizedAndTheCatchIsPostedAtThePhotosLocation()
    {
        using var app = RunningApp.Start("""
            {"/api/v1/bodyofwater/search": {"status": 0, "result": [{"id": "bow1", "waterName": "Loch Ness"}]},
             "POST /v1/auth/token": {"accessToken": "fish-token"},
             "/v1/recognition/image": {"results": [{"species": [{"accuracy": 0.9, "renvarexData": {"id": "pike"}}]}]},
             "/api/v1/FishSpecies/pike": {"status": 0, "result": {"id": "pike", "title": "Pike"}}}
            """);
        // Seeded after Start because the direct-upload URL must hold the fake server's
        // BaseAddress, which Replace puts in place of BASE; the recognition photo PUT then reaches
        // /photos/s1 on that same server.
        app.Api.SeedJson("""{"POST /v1/recognition/upload": {"signedId": "s1", "directUpload": {"url": "BASEphotos/s1"}}}""".Replace("BASE", app.Api.BaseAddress));
        // Two device photos; the posted catch's coordinates must end up equal to this firstAt
        // position.
        DevicePhotos.Add(app, 2, firstAt: (57.3, -4.45));
        // The device fix differs from the photo's position, so each request shows which source it
        // used: the waters search must carry 57.31, while the catch carries 57.3.
        FusedLocationProviderClient.FixedPosition = (57.31, -4.46);
        await app.SignInAsync();

        await app.Resolve<IPostCreationFlowService>().StartNewPost(AddPostTypes.Catch);
        var picker = Assert.IsType<MediaPickerViewModel>(app.Screen);
        await app.Until(() => picker.AvailableMediaItems?.Count == 2);
        picker.SelectedMediaItems.Add(picker.AvailableMediaItems.Last());
        await ((MvvmCross.Commands.IMvxAsyncCommand)picker.ContinueCommand).ExecuteAsync();
        // Left running rather than awaited; the test follows its progress by polling app.Screen.
        _ = Assert.IsType<PostDateTimeViewModel>(app.Screen).ContinueCommand.ExecuteAsync();
        // The device's location is on but not yet allowed: the nearby waters ask for it on top of the list.
        await app.Until(() => app.Screen is SetRegionLocationPermissionViewModel);
        var permission = (SetRegionLocationPermissionViewModel)app.Screen;
        // ShownViews[^2] is the view under the top one, so the waters selection must already be
        // presented beneath the permission prompt; once Allow runs, it must be Screen again.
        var shown = ((MvxAndroidViewPresenter)app.Resolve<IMvxAndroidViewPresenter>()).ShownViews;
        var waters = Assert.IsType<PostBodyOfWaterSelectionViewModel>(shown[^2].ViewModel);
        await permission.AllowCommand.ExecuteAsync();
        Assert.Same(waters, app.Screen);
        await app.Until(() => waters.Items.OfType<FAListDataItem>().Any());
        // The nearby-waters request must use the device fix granted a moment ago, not the photo's
        // position.
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/v1/bodyofwater/search") && r.Contains("57.31"));
        // The select, continue and done steps from here on are discarded tasks too, each followed
        // by waiting for the next screen.
        _ = waters.ItemSelectedCommand.ExecuteAsync(waters.Items.OfType<FAListDataItem>().First());
        await app.Until(() => app.Screen is PostFishSpeciesRecognitionViewModel);
        var species = (PostFishSpeciesRecognitionViewModel)app.Screen;
        await app.Until(() => species.Items.OfType<FishSpeciesWithPercentageListItem>().Any());
        // The recognition photo must have been PUT to the signed upload URL before any species
        // items appear.
        Assert.Contains("PUT /photos/s1", app.Api.Requests);
        _ = species.ItemSelectedCommand.ExecuteAsync(species.Items.OfType<FishSpeciesWithPercentageListItem>().Single());
        await app.Until(() => app.Screen is PostWeightLengthViewModel);
        _ = ((PostWeightLengthViewModel)app.Screen).ContinueCommand.ExecuteAsync();
        await app.Until(() => app.Screen is PostGearSelectionViewModel);
        _ = ((PostGearSelectionViewModel)app.Screen).ContinueCommand.ExecuteAsync();
        await app.Until(() => app.Screen is PostShareCreateDetailsViewModel);
        await ((PostShareCreateDetailsViewModel)app.Screen).DoneCommand.ExecuteAsync();

        var posted = System.Text.Json.JsonDocument.Parse(app.Api.Get("/api/catches")).RootElement;
        Assert.Equal("pike", posted.GetProperty("FishSpecies").GetProperty("Id").GetString());
        Assert.Equal("bow1", posted.GetProperty("BodyOfWater").GetProperty("Id").GetString());
        var coordinates = posted.GetProperty("LocationInfo").GetProperty("Coordinates");
        // Compared to 4 decimal places, so the photo's 57.3 passes while the device's 57.31 would
        // fail.
        Assert.Equal(57.3, coordinates.GetProperty("Latitude").GetDouble(), 4);
        Assert.Equal(-4.45, coordinates.GetProperty("Longitude").GetDouble(), 4);
        // The media upload named after the new catch's Id can only start after the catch is
        // created, so it is polled for rather than asserted at once.
        await app.Until(() => app.Api.Requests.Contains("POST /api/blobs/posts/" + posted.GetProperty("Id").GetString()));
    }

    [Fact(Timeout = 60000)]
    public async Task SpeciesStepOffersTheFullSpeciesListWhenThePhotoIsNotRecognized()
    {
        // Nothing is seeded, so recognition gets no usable answer.
        using var app = RunningApp.Start();
        DevicePhotos.Add(app, 1);
        await app.SignInAsync();
        await app.Resolve<IPostCreationFlowService>().StartNewPost(AddPostTypes.Catch);
        var picker = Assert.IsType<MediaPickerViewModel>(app.Screen);
        await app.Until(() => picker.AvailableMediaItems?.Count == 1);
        // Puts the photo straight into the creation state, so the species step can be opened
        // without going through the picker's Continue.
        app.Resolve<IPostCreationState>().Post.Media = picker.AvailableMediaItems.ToList();

        var species = await app.Open<PostFishSpeciesRecognitionViewModel, PostCreationParameters>(new());

        // With nothing recognised, the list holds exactly one item, the footer.
        Assert.IsType<FishSpeciesRecognitionFooterListItem>(Assert.Single(species.Items));
        // The token request shows that recognition was still attempted.
        Assert.Contains("POST /v1/auth/token", app.Api.Requests);
    }
}

/*
 * Exercises post detail, likes, comments, photo post creation and the catch measurement wheels
 * against seeded fake API answers. Seed builds the route map from path and JSON pairs. Catch is a
 * post by another user, and one test turns it into an own post by swapping ids. TurnWheelsAsync
 * and Wheels drive the app's number-picker dialogs: they collect every NumberPicker in the dialog
 * view and report each change to the view's listener, as a real spin would. WaitForAsync polls
 * until a value stops being default. OpenCommentsAsync signs in, marks the account verified and
 * opens comments from the detail of p1.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Comments;
using RenvaRex.Core.ViewModels.Comments.Data;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Likes;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Medias.Helpers;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.Post.Utils;

namespace RenvaRex.Tests.Jobs;

public class PostTests
{
    /// <summary>
    /// A catch by another user with one comment and two likes; type 4 matches the postType=4 that
    /// the likes query sends for EntityType.Catch.
    /// </summary>
    private const string Catch = """
        {"id":"p1","type":4,"userId":"u2","identityId":"u2","identityName":"Other Angler","identityType":0,
         "title":"Pike","likesCount":2,"commentsCount":1,"privacy":{"type":1},"publishedDate":1700000000}
        """;

    private const string Comments = """
        {"status":0,"result":[{"id":"c1","identityId":"u3","identityName":"Ann Reel","identityType":0,"contents":{"text":"Nice fish"}}],
         "pagination":{"hasMoreOlderResults":false,"hasMoreNewerResults":false}}
        """;

    private const string Likes = """{"status":0,"result":[{"id":"u3","fullName":"Ann Reel"},{"id":"u4","fullName":"Bob Cast"}]}""";

    /// <summary>
    /// Joins the pairs into one JSON object without escaping, e.g. (("/a","1"),("/b","true")) gives
    /// {"/a":1,"/b":true}; each Json must already be valid JSON.
    /// </summary>
    private static string Seed(params (string Path, string Json)[] answers) =>
        "{" + string.Join(",", answers.Select(a => $"\"{a.Path}\":{a.Json}")) + "}";

    /// <summary>
    /// Waits for the program's wheel dialog, turns its wheels (by their order) to the rows given, as far as they go,
    /// each telling the dialog's view as a turned wheel does, and taps Done.
    /// </summary>
    private static async Task TurnWheelsAsync(params (int Wheel, int Row)[] turns)
    {
        // The pattern yields null unless the last shown dialog is an AlertDialog that is showing
        // and whose View implements the value listener, so WaitForAsync keeps polling until it is
        // up.
        var dialog = await WaitForAsync(() => Dialog.LastShown is AlertDialog { IsShowing: true, View: NumberPicker.IOnValueChangeListener } d ? d : null);
        var wheels = Wheels(dialog.View).ToList();
        foreach (var (wheel, row) in turns)
        {
            // The old value is taken before the assignment, and the listener gets the value read
            // back from the wheel, so it sees whatever the wheel actually holds after being set.
            var old = wheels[wheel].Value;
            wheels[wheel].Value = row;
            ((NumberPicker.IOnValueChangeListener)dialog.View).OnValueChange(wheels[wheel], old, wheels[wheel].Value);
        }
        // -1 is Android's positive button, the dialog's Done; Click must report that it handled
        // it.
        Assert.True(dialog.Click(-1));
    }

    /// <summary>
    /// Walks the views depth first in child order, so wheel indexes follow layout order; a view
    /// that is neither a NumberPicker nor a ViewGroup adds nothing.
    /// </summary>
    private static IEnumerable<NumberPicker> Wheels(View view) => view is NumberPicker wheel ? new[] { wheel }
        : view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Wheels(group.GetChildAt(i))) : Enumerable.Empty<NumberPicker>();

    private static async Task<T> WaitForAsync<T>(Func<T> read)
    {
        // At most 250 tries 20 ms apart, about 5 seconds; after that, read() is returned once more
        // even if it is still default, so callers then fail on null or false.
        for (var i = 0; i < 250 && EqualityComparer<T>.Default.Equals(read(), default); i++)
            await Task.Delay(20);
        return read();
    }

    private static async Task<CommentsViewModel> OpenCommentsAsync(RunningApp app)
    {
        await app.SignInAsync();
        // Set before the detail opens, so the comments screen starts with a verified account.
        app.Resolve<IPreferences>().IsAccountVerified = true;
        var detail = await app.Open<PostDetailViewModel, PostDetailViewModel.Parameters>(new() { PostId = "p1", PostType = EntityType.Catch });
        await detail.ShowCommentsCommand.ExecuteAsync();
        return Assert.IsType<CommentsViewModel>(app.Screen);
    }

    [Fact]
    public async Task PostDetailIsLikedReportedSharedAndDeletedByItsAuthor()
    {
        // Turns the catch into p2 whose user and identity are u1, the post the test deletes as its
        // author.
        var own = Catch.Replace("\"p1\"", "\"p2\"").Replace("\"u2\"", "\"u1\"");
        using var app = RunningApp.Start(Seed(("/api/catches/p1", Catch), ("/api/catches/p2", own), ("POST /api/catches/p1/like", "true"), ("POST /api/catches/p1/report", "\"r1\""), ("/api/v1/likes", Likes)));
        await app.SignInAsync();

        var detail = await app.Open<PostDetailViewModel, PostDetailViewModel.Parameters>(new() { PostId = "p1", PostType = EntityType.Catch });
        await detail.ToggleLikeCommand.ExecuteAsync();
        // A successful like marks the post liked and shows its likes count.
        Assert.True(detail.Post.Liked);
        Assert.True(detail.Post.ShowLikesCount);
        Assert.Contains("POST /api/catches/p1/like", app.Api.Requests);
        await detail.ShowLikesCommand.ExecuteAsync();
        await Assert.IsType<LikesListViewModel>(app.Screen).BackCommand.ExecuteAsync();

        await detail.ReportCommand.ExecuteAsync();
        var report = Assert.IsType<ReportIssueViewModel>(app.Screen);
        // The reason wheel flung to its last reason, Other.
        var choosing = report.ChooseReportReasonCommand.ExecuteAsync();
        // Row 99 is past the reason list, so the wheel ends at the last reason.
        await TurnWheelsAsync((0, 99));
        // Bounded, so a command that never completes fails the test instead of hanging it.
        await choosing.WaitAsync(TimeSpan.FromSeconds(5));
        report.Reason = "spam";
        await report.SubmitCommand.ExecuteAsync();
        // The last reason is sent as ReportType 3, together with the text typed after choosing.
        Assert.Equal("""{"ReportType":3,"Text":"spam"}""", app.Api.Get("/api/catches/p1/report"));

        await detail.ShareCommand.ExecuteAsync();
        await Assert.IsType<PostShareTypeSelectionViewModel>(app.Screen).ShareToFeedCommand.ExecuteAsync();
        await Assert.IsType<PostShareCreateDetailsViewModel>(app.Screen).DoneCommand.ExecuteAsync();
        Assert.Contains("\"p1\"", app.Api.Get("/api/posts"));

        var mine = await app.Open<PostDetailViewModel, PostDetailViewModel.Parameters>(new() { PostId = "p2", PostType = EntityType.Catch });
        // Started first, then the confirmation dialog is answered with the positive button, and
        // only then awaited.
        var deleting = mine.DeleteCommand.ExecuteAsync();
        await app.AnswerDialogAsync(-1);
        await deleting;
        Assert.Contains("DELETE /api/catches/p2", app.Api.Requests);
        // After deleting, the detail is no longer the shown screen.
        Assert.NotSame(mine, app.Screen);
    }

    [Fact]
    public async Task LikesListShowsWhoLikedThePost()
    {
        using var app = RunningApp.Start(Seed(("/api/v1/likes", Likes)));
        await app.SignInAsync();

        var likes = await app.Open<LikesListViewModel, LikesListViewModel.Parameters>(new() { PostId = "p1", PostType = EntityType.Catch });

        // Matched as one exact string, including the empty token and numberOfItems appearing
        // twice.
        Assert.Contains("GET /api/v1/likes?postId=p1&postType=4&numberOfItems=50&token=&numberOfItems=50", app.Api.Requests);
        Assert.Equal(2, likes.Items.OfType<FAListDataItem>().Count());
    }

    [Fact]
    public async Task CommentIsWrittenMentioningAnotherCommenter()
    {
        using var app = RunningApp.Start(Seed(("/api/catches/p1", Catch), ("/api/v1/comment", Comments), ("POST /api/v1/comment", """{"status":0,"result":"c2"}""")));
        var comments = await OpenCommentsAsync(app);
        // The seeded answer holds one comment.
        Assert.Single(comments.CommentsListItems);

        // The suggestions come from the post's commenters, so u3 can be mentioned.
        var ann = comments.SuggestionsViewModelComponent.Suggestions.OfType<ISuggestionListItem>().Single(s => s.Id == "u3");
        await comments.PostTextCommand.ExecuteAsync(new RichText { Text = "@Ann Reel thanks", Mentions = new[] { ann.AsEntity() } });

        Assert.Contains("POST /api/v1/comment?postId=p1", app.Api.Requests);
        // The sent comment body must name the mentioned identity u3.
        Assert.Contains("\"u3\"", app.Api.Get("/api/v1/comment"));
        // The posted comment is appended to the list without reloading it.
        Assert.Equal(2, comments.CommentsListItems.Count);
    }

    [Fact]
    public async Task CommentPhotoPickedFromTheDeviceIsUploadedThroughTheMediaOutbox()
    {
        using var app = RunningApp.Start(Seed(("/api/catches/p1", Catch), ("/api/v1/comment", Comments), ("POST /api/v1/comment", """{"status":0,"result":"c2"}""")));
        DevicePhotos.Add(app, 2);
        var comments = await OpenCommentsAsync(app);

        // Execute returns without waiting, so the media selector is polled for.
        comments.PickMediaCommand.Execute();
        var selector = await WaitForAsync(() => app.Screen as MediaSelectorViewModel);
        // LastOrDefault stays null until the device photos load, which keeps WaitForAsync polling.
        var photo = await WaitForAsync(() => selector.AvailableMediaItems.OfType<IMediaPickerItem>().LastOrDefault());
        await selector.AvailableItemSelectedCommand.ExecuteAsync(photo);
        // The chosen photo is attached to the composer by its local content path before anything
        // is posted.
        Assert.Equal("content://media/external/images/media/1", (await WaitForAsync(() => comments.Media)).LocalImageItem.IdOrPath);
        await comments.PostTextCommand.ExecuteAsync(new RichText { Text = "My photo" });

        var posted = comments.CommentsListItems.Last();
        // For bool, WaitForAsync waits until the value is true, so this waits for the upload to
        // finish and returns the final value.
        Assert.True(await WaitForAsync(() => !posted.MediaUploadInProgress));
        Assert.False(posted.FailedImageUpload);
        // The blob name joins the post id and the comment id c2 returned by the seeded POST.
        Assert.Contains("POST /api/blobs/comments/p1_c2", app.Api.Requests);
    }

    [Fact]
    public async Task CommentGifIsPickedFromGiphyAndPostedWithoutUpload()
    {
        // Trending answers with one gif, g1, with no image data.
        using var app = RunningApp.Start(Seed(("/api/catches/p1", Catch), ("/api/v1/comment", Comments), ("POST /api/v1/comment", """{"status":0,"result":"c2"}"""),
            ("/v1/gifs/trending", """{"data":[{"id":"g1","images":{}}],"pagination":{"total_count":1,"count":1,"offset":0}}""")));
        var comments = await OpenCommentsAsync(app);

        comments.PickGifCommand.Execute();
        var giphy = await WaitForAsync(() => app.Screen as GiphyMediaPickerViewModel);
        var gif = await WaitForAsync(() => giphy.Medias.OfType<Media>().FirstOrDefault());
        giphy.ItemSelectedCommand.Execute(gif);
        await WaitForAsync(() => comments.Media);
        await comments.PostTextCommand.ExecuteAsync(new RichText { Text = "lol" });

        Assert.Equal("g1", comments.CommentsListItems.Last().Medias.Single().Id);
        Assert.Contains("\"g1\"", app.Api.Get("/api/v1/comment"));
        // A picked gif is referenced by its id, so no blob upload of any kind happens.
        Assert.DoesNotContain(app.Api.Requests, r => r.Contains("/api/blobs/"));
    }

    [Fact]
    public async Task PhotoPostIsCreatedWithItsPickedPhotoUploadedAndSharedPubliclyThenEdited()
    {
        using var app = RunningApp.Start();
        DevicePhotos.Add(app, 2);
        await app.SignInAsync();
        var flow = app.Resolve<IPostCreationFlowService>();

        await flow.StartNewPost(AddPostTypes.Generic);
        var picker = Assert.IsType<MediaPickerViewModel>(app.Screen);
        await app.Until(() => picker.AvailableMediaItems?.Count == 2);
        // The picker opens on the device's camera album.
        Assert.Equal("Camera", picker.AlbumName);
        // The photos are allowed and there: the picker's message is folded away.
        var view = ((RenvaRex.Droid.Views.Medias.MediaPickerView)((MvvmCross.Platforms.Android.Presenters.MvxAndroidViewPresenter)app.Resolve<MvvmCross.Platforms.Android.Presenters.IMvxAndroidViewPresenter>()).CurrentView).View;
        var message = view.FindViewById<LinearLayout>(RenvaRex.Droid.Resource.Id.content_container);
        // A layout height of 0 is how the message is folded away.
        await app.Until(() => message.LayoutParameters.Height == 0);
        picker.SelectedMediaItems.Add(picker.AvailableMediaItems[0]);
        await ((MvvmCross.Commands.IMvxAsyncCommand)picker.ContinueCommand).ExecuteAsync();
        var details = Assert.IsType<PostShareCreateDetailsViewModel>(app.Screen);
        // A new photo post defaults to the public feed.
        Assert.Equal(RenvaRex.Core.Resources.Strings.PublicFeed, details.VisibilityText);
        details.RichDescription = "First pike";
        await details.DoneCommand.ExecuteAsync();

        var created = app.Api.Get("/api/posts");
        Assert.Contains("\"First pike\"", created);
        // The Id from the created post's body names the blob upload that follows.
        var id = System.Text.Json.JsonDocument.Parse(created).RootElement.GetProperty("Id").GetString();
        await app.Until(() => app.Api.Requests.Contains($"POST /api/blobs/posts/{id}"));
        // After Done the app returns to the home feed.
        Assert.IsType<RenvaRex.Core.ViewModels.Home.Feed.FeedsHomeViewModel>(app.Screen);

        // The creation state still holds the post just created, so the edit reopens it.
        await flow.EditPost(AddPostTypes.Generic, app.Resolve<IPostCreationState>().Post);
        var edit = Assert.IsType<PostShareCreateDetailsViewModel>(app.Screen);
        Assert.True(edit.IsEditing);
        edit.RichDescription = "First pike, 80 cm";
        await edit.DoneCommand.ExecuteAsync();
        // An edit is sent as a PUT, and the last body sent must carry the new description.
        Assert.Contains("PUT /api/posts", app.Api.Requests);
        Assert.Contains("\"First pike, 80 cm\"", app.Api.Get("/api/posts"));
    }

    [Fact]
    public async Task CatchGetsItsWeightAndLengthFromTheWheels()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        await app.Resolve<IPostCreationFlowService>().StartNewPost(AddPostTypes.Catch);
        var measurements = await app.Open<PostWeightLengthViewModel, PostCreationParameters>(new());

        // ChangeWeightCommand shows two dialogs in turn: the first gets wheel 0 set to row 5, the
        // second wheel 1 set to row 80.
        var picking = measurements.ChangeWeightCommand.ExecuteAsync();
        await TurnWheelsAsync((0, 5));
        await TurnWheelsAsync((1, 80));
        await picking.WaitAsync(TimeSpan.FromSeconds(5));

        var fish = (RenvaRex.Core.Models.Post.Catch)app.Resolve<IPostCreationState>().Post;
        // Row 5 on the first dialog ends as Weight 5000, and row 80 on the second as Length 80.
        Assert.Equal((5000, 80), (fish.Weight, fish.Length));
    }

    [Fact]
    public async Task PhotoPostWithoutAPhotoIsNotCreated()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();

        await app.Resolve<IPostCreationFlowService>().StartNewPost(AddPostTypes.Generic);
        var picker = Assert.IsType<MediaPickerViewModel>(app.Screen);
        // Continue with no photo selected.
        await ((MvvmCross.Commands.IMvxAsyncCommand)picker.ContinueCommand).ExecuteAsync();

        // The picker stays on screen and no post is created.
        Assert.Same(picker, app.Screen);
        Assert.DoesNotContain(app.Api.Requests, r => r.StartsWith("POST /api/posts"));
    }
}

/*
 * One step of catch creation that suggests species from a photo. Initialize runs
 * DetectSpeciesAsync, which first shows a single "detecting" item and then replaces the list with
 * up to five recognized species followed by a footer. Picking a species writes it onto the catch
 * in the shared post state and continues the flow. Picking the footer opens the full species
 * selector in picker mode and continues only if a species ended up on the catch. Recognition and
 * profile loads use CloseCancelationToken, so closing the screen stops them.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Fishial;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Posts;
using RenvaRex.Core.ViewModels.Post.Builders;
using RenvaRex.Core.ViewModels.Post.Items;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Post
{
    /// <summary>
    /// Species step of a catch: the catch's first photo is sent to fish recognition and the species
    /// found are listed with their likelihood, best first. Picking one sets the catch's species;
    /// the footer opens the full species list instead.
    /// </summary>
    public class PostFishSpeciesRecognitionViewModel : PostBaseCreationViewModel
    {
        /// <summary>
        /// Applied after the helper removes duplicates. Example: eight unique species found gives
        /// the first five, in the order the helper returns them.
        /// </summary>
        private const int MaxSuggestions = 5;

        private readonly IFishRecognizer _fishRecognizer;
        private readonly IPostCreationHelper _postCreationHelper;
        private readonly IFishSpeciesService _fishSpeciesService;
        private readonly IPostFishSpeciesRecognitionListItemBuilder _listItemBuilder;

        protected override PostCreationStep Step => PostCreationStep.FishSpecies;

        /// <summary>
        /// Null when the post being created is not a Catch. A species can then be shown but never
        /// set.
        /// </summary>
        private Catch Catch => PostState.Post as Catch;

        public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();

        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }

        public PostFishSpeciesRecognitionViewModel(
            ICoreServices coreServices,
            IPostCreationFlowService postCreationFlowService,
            IPostCreationState state,
            IFishRecognizer fishRecognizer,
            IPostCreationHelper postCreationHelper,
            IFishSpeciesService fishSpeciesService,
            IPostFishSpeciesRecognitionListItemBuilder listItemBuilder)
            : base(coreServices, postCreationFlowService, state)
        {
            _fishRecognizer = fishRecognizer;
            _postCreationHelper = postCreationHelper;
            _fishSpeciesService = fishSpeciesService;
            _listItemBuilder = listItemBuilder;

            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelectedAsync);

            ViewName = Strings.SelectFishSpecies;
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Log a Catch - Species Recognition";
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(DetectSpeciesAsync);
        }

        /// <summary>
        /// A species whose details cannot be loaded is left out rather than shown without a name;
        /// a failed recognition suggests none, so the list ends with the full species list.
        /// </summary>
        private async Task DetectSpeciesAsync()
        {
            // The placeholder replaces any earlier content while recognition runs.
            await Items.SwitchToAsync(new List<IListItem> { new DetectingFishSpeciesListItem { IsDetecting = true } }, CloseCancelationToken);

            var items = new List<IListItem>();
            // Only the post's first media item is sent. With no media, recognition is skipped and
            // the list holds only the footer.
            var photo = PostState.Post?.Media?.FirstOrDefault();
            if (photo != null)
            {
                FishSpeciesRecognitionResult result = null;
                try
                {
                    // A failure other than cancellation is logged and leaves result null.
                    // Cancellation propagates to ExecuteProtected.
                    result = await _fishRecognizer.GetFishSpeciesInPhoto(photo, CloseCancelationToken);
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    Log.Exception(ex);
                }

                // A null result from the helper becomes an empty list, so a failed recognition
                // adds no species.
                var recognized = _postCreationHelper.GetUniqueRecognizedSpecies(result)?.Take(MaxSuggestions).ToList() ?? new();

                foreach (var species in recognized)
                {
                    FishSpeciesDetailModel profile;
                    try
                    {
                        // Profiles are fetched one at a time, in suggestion order, so the list
                        // keeps that order.
                        profile = await _fishSpeciesService.GetFishSpeciesProfileAsync(species.RenvarexData.Id, CloseCancelationToken);
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        Log.Exception(ex);
                        // A species whose profile fails to load is skipped; the rest are still
                        // shown.
                        continue;
                    }

                    // The profile's id is used if present, otherwise the recognized id. The last
                    // argument marks the item as selected when it matches the species already on
                    // the catch.
                    items.Add(_listItemBuilder.CreateFishSpeciesWithPercentageListItem(
                        profile.Id ?? species.RenvarexData.Id,
                        profile.Name,
                        profile.CoverPhotoMedia,
                        (float)species.Accuracy,
                        Catch?.FishSpecies?.Id == species.RenvarexData.Id));
                }
            }

            // The footer is always added last, even when there was no photo or recognition failed.
            items.Add(new FishSpeciesRecognitionFooterListItem());
            // Swaps out the detecting placeholder for the final list in one step.
            await Items.SwitchToAsync(items, CloseCancelationToken);
        }

        private Task ItemSelectedAsync(IListItem item)
            => ExecuteProtected(async () =>
            {
                switch (item)
                {
                    // When Catch is null a species tap matches no case and does nothing.
                    case FishSpeciesWithPercentageListItem species when Catch != null:
                        Catch.FishSpecies = new IdDescriptionWithPhoto<string>
                        {
                            Id = species.Id,
                            Description = (string)species.Name,
                            Photo = species.Photo
                        };
                        // The flow moves on only after the species has been written to the catch.
                        await ContinueAsync();
                        break;

                    case FishSpeciesRecognitionFooterListItem:
                        // Opened in picker mode; the returned result is not read here.
                        await NavigationService.Navigate<PostFishSpeciesSelectorViewModel, PostCreationParameters, BooleanResult>(
                            new PostCreationParameters { PickerMode = true });
                        // The selector closes without a result; the species it wrote onto the
                        // catch tells whether one was picked.
                        if (Catch?.FishSpecies != null)
                        {
                            // If the selector closed without writing a species, the user stays on
                            // this step.
                            await ContinueAsync();
                        }
                        break;
                }
            });
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.Medias;
using MvvmCross.Navigation;

namespace RenvaRex.Core.ViewModels.Post.Utils;

/// <summary>
/// Walks a new or edited post through its steps. Each post type has its own order of steps
/// (media first, the details screen last); a share starts by choosing where it goes. The steps
/// read and write the shared <see cref="IPostCreationState"/>.
/// </summary>
public class PostCreationFlowService : IPostCreationFlowService
{
    /// <summary>
    /// Most photos or videos a post may carry.
    /// </summary>
    public const int MaxMediaPerPost = 10;

    private static readonly IReadOnlyDictionary<AddPostTypes, PostCreationStep[]> Steps = new Dictionary<AddPostTypes, PostCreationStep[]>
    {
        [AddPostTypes.Catch] = new[]
        {
            PostCreationStep.MediaPicker, PostCreationStep.DateTime, PostCreationStep.Location, PostCreationStep.FishSpecies,
            PostCreationStep.WeightLength, PostCreationStep.Gear, PostCreationStep.Details,
        },
        [AddPostTypes.Report] = new[] { PostCreationStep.MediaPicker, PostCreationStep.DateRange, PostCreationStep.Location, PostCreationStep.Details },
        [AddPostTypes.FishingSpot] = new[] { PostCreationStep.MediaPicker, PostCreationStep.Location, PostCreationStep.Details },
        [AddPostTypes.Generic] = new[] { PostCreationStep.MediaPicker, PostCreationStep.Details },
        [AddPostTypes.Share] = new[] { PostCreationStep.ShareType, PostCreationStep.Details },
    };

    private readonly IMvxNavigationService _navigationService;
    private readonly IPostCreationState _postCreationState;

    public PostCreationFlowService(IMvxNavigationService navigationService, IPostCreationState postCreationState)
    {
        _navigationService = navigationService;
        _postCreationState = postCreationState;
    }

    public async Task StartNewPost(AddPostTypes postType, PostCreationState.PostCreationConfig config = null)
    {
        await _postCreationState.StartNewPost(postType, default, config);
        _postCreationState.MediaParametes = CreateMediaParameters(postType, _postCreationState.Post);

        await NavigateToStep(Steps[postType][0]);
    }

    /// <summary>
    /// Leaving the media step puts the chosen media on the post; the next step of the post's type
    /// opens (none after the details screen).
    /// </summary>
    public async Task NavigateToNextStep(PostCreationStep currentStep)
    {
        if (currentStep == PostCreationStep.MediaPicker && _postCreationState.MediaParametes != null)
        {
            _postCreationState.Post.Media = _postCreationState.MediaParametes.MediaItems?.ToList() ?? new List<Media>();
        }

        var steps = Steps[_postCreationState.PostType];
        var index = System.Array.IndexOf(steps, currentStep);
        if (index < 0 || index + 1 >= steps.Length)
        {
            return;
        }

        await NavigateToStep(steps[index + 1]);
    }

    /// <summary>
    /// An edit opens the details screen on the post as it is.
    /// </summary>
    public async Task EditPost(AddPostTypes postType, PostBase Post)
    {
        _postCreationState.EditPost(postType, Post);
        _postCreationState.MediaParametes = CreateMediaParameters(postType, Post);

        await NavigateToStep(PostCreationStep.Details);
    }

    private static MediaPickerLaunchParameters CreateMediaParameters(AddPostTypes postType, PostBase post) => new MediaPickerLaunchParameters
    {
        PostType = postType,
        Id = post?.Id,
        GroupId = post?.Community?.Id,
        MediaItems = post?.Media?.ToList() ?? new List<Media>(),
        CanAddPhoto = true,
        CanAddVideo = true,
        MaxPhotos = MaxMediaPerPost,
    };

    private async Task NavigateToStep(PostCreationStep step)
    {
        var parameters = new PostCreationParameters { PickerMode = false };

        switch (step)
        {
            case PostCreationStep.MediaPicker:
                await _navigationService.Navigate<MediaPickerViewModel, PostCreationParameters>(parameters);
                break;
            case PostCreationStep.DateTime:
                await _navigationService.Navigate<PostDateTimeViewModel, PostCreationParameters>(parameters);
                break;
            case PostCreationStep.DateRange:
                await _navigationService.Navigate<PostDateRangeViewModel, PostCreationParameters>(parameters);
                break;
            case PostCreationStep.Location:
            case PostCreationStep.MissingWater:
                // The water picker closes itself once the water is on the post; the flow then goes
                // on. Backing out of the picker (no result) stays on the step before.
                var waters = await _navigationService.Navigate<PostBodyOfWaterSelectionViewModel, BaseBodyOfWaterListViewModel.Parameters, IList<BodyOfWaterSummaryModel>>(
                    new BaseBodyOfWaterListViewModel.Parameters { ListMode = ListMode.SinglePick, LocationEntityType = _postCreationState.Post?.Type });
                if (waters != null)
                {
                    await NavigateToNextStep(PostCreationStep.Location);
                }
                break;
            case PostCreationStep.FishSpecies:
                await _navigationService.Navigate<PostFishSpeciesRecognitionViewModel, PostCreationParameters>(parameters);
                break;
            case PostCreationStep.WeightLength:
                await _navigationService.Navigate<PostWeightLengthViewModel, PostCreationParameters>(parameters);
                break;
            case PostCreationStep.Gear:
                await _navigationService.Navigate<PostGearSelectionViewModel, PostCreationParameters>(parameters);
                break;
            case PostCreationStep.ShareType:
                await _navigationService.Navigate<PostShareTypeSelectionViewModel>();
                break;
            case PostCreationStep.Privacy:
                await _navigationService.Navigate<PostSharePrivacyEditViewModel>();
                break;
            case PostCreationStep.Details:
                await _navigationService.Navigate<PostShareCreateDetailsViewModel>();
                break;
        }
    }
}

/*
 * Handles the feed cards that ask a user to fill in a missing property of one of their catches.
 * Each command receives a FeedPostEditPromptItem. Dismiss reports the dismissal to the catch
 * service and removes the card. A tap routes on FeedPostEditPromptType to a picker. Show details
 * navigates to the post detail screen. Apart from the method picker, each picker flow seeds the
 * shared post-creation state with the item's post, opens a bottom-sheet screen in picker mode,
 * then reads the edited values back from that state. ProcessUserSelectionAsync turns the chosen
 * values into a partial catch update, sends it in the background, removes the card and confirms.
 * Initialize must be called with the feed before any command runs, because the commands use its
 * Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Threading;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public class FeedPostEditPromptViewModelComponent
    : BaseViewModelComponent,
      IFeedPostEditPromptViewModelComponent
{
    /// <summary>
    /// This state is shared with the picker screens: they write the user's edits into Post, and
    /// this component reads them back once navigation returns.
    /// </summary>
    private readonly IPostCreationState _postCreationState;
    private readonly ICommonPickers _commonPickers;
    private readonly ICatchService _catchService;
    private readonly ITaskRunner _taskRunner;
    
    /// <summary>
    /// Notice: It's highly advised against having even the slightest bit of logic in this.
    /// </summary>
    private IFeed _viewModel;
    
    public IMvxAsyncCommand<FeedPostEditPromptItem> DismissCommand { get; }
    
    public IMvxAsyncCommand<FeedPostEditPromptItem> TriggerPostEditCommand { get; }
    
    public IMvxAsyncCommand<FeedPostEditPromptItem> ShowDetailsCommand { get; }

    public FeedPostEditPromptViewModelComponent(
        ICoreServices coreServices,
        ICommonPickers commonPickers,
        IPostCreationState postCreationState,
        ICatchService catchService,
        ITaskRunner taskRunner)
        : base(coreServices)
    {
        _commonPickers = commonPickers;
        _catchService = catchService;
        _taskRunner = taskRunner;

        DismissCommand = new FAMvxAsyncCommand<FeedPostEditPromptItem>(DismissAsync);
        TriggerPostEditCommand = new FAMvxAsyncCommand<FeedPostEditPromptItem>(TriggerPostEditAsync);
        ShowDetailsCommand = new FAMvxAsyncCommand<FeedPostEditPromptItem>(ShowDetailsAsync);

        _postCreationState = postCreationState;
    }
    
    public virtual void Initialize(IFeed viewModel)
    {
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }

    /// <summary>
    /// Stores, for each prompt card in a page, its index within the whole page list (counting every
    /// item type) and the page number. TrackPostEditPromptTap reports these values. Example: page 2
    /// holding [post, prompt, post, prompt] gives the prompts positions 1 and 3, both on page 2.
    /// </summary>
    public void SetupPositionAndPage(
        IReadOnlyList<IFAItem> listItemPage,
        int page)
    {
        for (int i = 0; i < listItemPage.Count; i++)
        {
            if (listItemPage[i] is FeedPostEditPromptItem item)
            {
                item.PositionInPage = i;
                item.Page = page;
            }
        }
    }

    /// <summary>
    /// The steps run in order: tracking, then the server dismissal, then removal. The card is
    /// removed only if the dismissal call completes without throwing.
    /// </summary>
    private Task DismissAsync(FeedPostEditPromptItem item) => ExecuteProtected(async () =>
    {
        TrackPostEditPromptCompletionDismissed(item);
        
        await _catchService.DismissUpdateRecommendationAsync(item.PostId, item.FeedPostEditPromptType);
        
        await _viewModel.Items
            .BatchUpdate()
            .Remove(item)
            .ApplyAsync();
    });

    private Task TriggerPostEditAsync(FeedPostEditPromptItem item) => ExecuteProtected(async () =>
    {
        TrackPostEditPromptTap(item);
        
        // Each supported property type has its own picker flow. Any other value throws, leaving
        // the error to ExecuteProtected.
        switch (item.FeedPostEditPromptType)
        {
            case CatchProperties.Method:
                await TriggerPostMethodEditAsync(item);
                break;
            
            case CatchProperties.Measurement:
                await TriggerPostMeasurementsEditAsync(item);
                break;
            
            case CatchProperties.Water:
                await TriggerPostWaterEditAsync(item);
                break;
            
            case CatchProperties.Gear:
                await TriggerPostGearEditAsync(item);
                break;
            
            case CatchProperties.FishSpecies:
                await TriggerPostFishSpeciesEditAsync(item);
                break;
            
            default:
                throw new InvalidOperationException($"Property {item.FeedPostEditPromptType} is not supported");
        }
    });

    private Task ShowDetailsAsync(FeedPostEditPromptItem item) => ExecuteProtected(async () =>
    {
        // A full-screen feed publishes a FullScreenChangeMessage before it navigates away.
        if (_viewModel is IFullScreenFeedViewModel)
        {
            _coreServices.Messenger.Publish(new Messages.FullScreenChangeMessage(this, false, true));
        }
        
        await _coreServices.NavigationService
            .Navigate<ViewModels.Post.PostDetailViewModel, ViewModels.Post.PostDetailViewModel.Parameters>(
                new ViewModels.Post.PostDetailViewModel.Parameters
                {
                    PostId = item.PostId,
                    PostType = EntityType.Catch
                });
    });

    private async Task TriggerPostFishSpeciesEditAsync(FeedPostEditPromptItem item)
    {
        SetPostContext(item);

        var presentationHints = new MvxBundle(
            new Dictionary<string, string>
            {
                { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() }
            });
        
        var result = await _coreServices.NavigationService
            .Navigate<PostFishSpeciesRecognitionViewModel, PostCreationParameters, BooleanResult>(
                new PostCreationParameters { PickerMode = true },
                presentationHints);

        // The state is read only when the picker reports success.
        if (result)
        {
            if (_postCreationState.Post is Catch post &&
                post.FishSpecies is not null)
            {
                // Length and weight from the state are sent along with the species. Example:
                // length 45 and weight null gives an update with Length and FishSpecies only.
                await ProcessUserSelectionAsync(item, post.Length, post.Weight, null, null, null, post.FishSpecies);
            }
        }
    }
    
    private async Task TriggerPostGearEditAsync(FeedPostEditPromptItem item)
    {
        SetPostContext(item);
        
        var presentationHints = new MvxBundle(
            new Dictionary<string, string>
            {
                { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() }
            });

        var result = await _coreServices.NavigationService
            .Navigate<PostGearSelectionViewModel, PostCreationParameters, BooleanResult>(
                            new PostCreationParameters { PickerMode = true },
                           presentationHints);

        if (result)
        {
            // A gear list that is null or empty counts as no selection, so no update is sent.
            if (_postCreationState.Post is Catch post && post.UsedTackleGear?.Any() == true)
            {
                await ProcessUserSelectionAsync(
                    item,
                    post.Length,
                    post.Weight,
                    null,
                    null,
                    post.UsedTackleGear.Select(g => new IdDescription<string>{ Id = g.Id, Description = g.Description }).ToList(),
                    null);
            }
        }
    }
    
    private async Task TriggerPostWaterEditAsync(FeedPostEditPromptItem item)
    {
        SetPostContext(item);
        
        var presentationHints = new MvxBundle(
            new Dictionary<string, string>
            {
                { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() }
            });

        var parameters = new BaseBodyOfWaterListViewModel.Parameters
        {
            ListMode = ListMode.SinglePick,
            LocationEntityType = EntityType.Catch
        };
        
        // The returned list is ignored. Whether an update follows depends only on whether the post
        // state holds a body of water after the screen closes.
        await _coreServices.NavigationService
            .Navigate<PostBodyOfWaterSelectionViewModel,
                BaseBodyOfWaterListViewModel.Parameters,
                IList<Models.BodyOfWater.BodyOfWaterSummaryModel>>(
                                parameters,
                               presentationHints);

        if (_postCreationState.Post is Catch post && post.BodyOfWater is not null)
        {
            await ProcessUserSelectionAsync(item, null, null, null, post.BodyOfWater, null, null);
        }
    }
    
    private async Task TriggerPostMeasurementsEditAsync(FeedPostEditPromptItem item)
    {
        SetPostContext(item);

        var presentationHints = new MvxBundle(
            new Dictionary<string, string>
            {
                { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() }
            });
        
        var result = await _coreServices.NavigationService
            .Navigate<PostWeightLengthViewModel, PostCreationParameters, BooleanResult>(
                new PostCreationParameters { PickerMode = true }, 
                presentationHints);

        if (result)
        {
            // Either measurement alone is enough. The missing one stays null, so it is left out of
            // the update.
            if (_postCreationState.Post is Catch post && (post.Length.HasValue || post.Weight.HasValue))
            {
                await ProcessUserSelectionAsync(item, post.Length, post.Weight, null, null, null, null);
            }
        }
    }

    /// <summary>
    /// Unlike the other flows, this one does not touch the post-creation state. The picked enum
    /// value goes straight into the update as an IdDescription, and cancelling the picker does
    /// nothing.
    /// </summary>
    private async Task TriggerPostMethodEditAsync(FeedPostEditPromptItem item)
    {
        IdDescription<int> method = null;

        var selection = 
            await _commonPickers.SelectEnum<FishingMethod>(title: Strings.Method);

        if (selection is not null)
        {
            method = new IdDescription<int>
            {
                Id = selection.AsInt,
                Description = selection.DisplayName
            };
        }

        if (method is not null)
        {
            await ProcessUserSelectionAsync(item, null, null, method, null, null, null);
        }
    }

    /// <summary>
    /// Starts a catch post in the shared state and gives it the item's post id and a new list of
    /// the item's media (or null), so the picker screens see the right post.
    /// </summary>
    private void SetPostContext(FeedPostEditPromptItem item)
    {
        _postCreationState.StartNewPost(AddPostTypes.Catch);
        _postCreationState.Post.Id = item.PostId;
        _postCreationState.Post.Media = item.Media?.ToList();
    }

    private async Task ProcessUserSelectionAsync(
        FeedPostEditPromptItem item,
        double? length,
        double? weight,
        IdDescription<int> method,
        IdDescription<string> bodyOfWater,
        IList<IdDescription<string>> usedTackleGear,
        IdDescription<string> fishSpecies)
    {
        // A null argument produces a null Optional, which leaves that field out; a wrapper carries
        // the new value. This lets one update hold only the fields that were picked.
        var catchUpdate = new CatchValuesUpdate
        {
            Length = length is not null ? new Models.Post.Optional<double?> { Value = length } : null,
            Weight = weight is not null ? new Models.Post.Optional<double?> { Value = weight } : null,
            FishingTechnique = method is not null ? new Models.Post.Optional<int?> { Value = method.Id } : null,
            BodyOfWater = bodyOfWater is not null ? new Models.Post.Optional<IdDescription<string>> { Value = bodyOfWater } : null,
            UsedTackleGear = usedTackleGear?.Any() == true ? new Models.Post.Optional<IList<IdDescription<string>>> { Value = usedTackleGear } : null,
            FishSpecies = fishSpecies is not null ? new Models.Post.Optional<IdDescription<string>> { Value = fishSpecies } : null,
        };

        // Success is tracked before the update is sent, so it is recorded even when the background
        // update later fails.
        TrackPostEditPromptCompletionSuccess(item);
        
        // Nothing awaits this task, so its errors are caught inside it: the user gets a
        // low-priority alert and the exception is logged.
        _taskRunner
            .Run(async () =>
            {
                try
                {
                    await _catchService.UpdateAsync(item.PostId, catchUpdate);
                }
                catch (Exception ex)
                {
                    _coreServices.UserInteraction.LowPriorityAlert(Strings.GeneralAppErrorMessage);
                    _coreServices.Log.Exception(ex);
                }
            })
            .FireAndForget();
        
        // After 700 ms the card is removed whether or not the update has finished or succeeded.
        await _taskRunner.Delay(700);

        await _viewModel.Items
            .BatchUpdate()
            .Remove(item)
            .ApplyAsync();
        
        await _coreServices.UserInteraction.LowPriorityAlertAsync(Strings.YourCatchHasBeenUpdated);
    }
    
    /// <summary>
    /// Each tracking helper catches and logs its own exceptions, so an analytics failure never
    /// stops the dismiss, tap or update flow that called it.
    /// </summary>
    private void TrackPostEditPromptCompletionSuccess(FeedPostEditPromptItem item)
    {
        try
        {
            _coreServices.MarketingTracker.TrackEvent("engagement_catch_completion_success", new Dictionary<string, object>
            {
                ["catch_id"] = item.PostId,
                ["data_type"] = item.EventTrackingDataType,
                ["impression_id"] = item.ResponseId
            });
        }
        catch (Exception ex)
        {
            _coreServices.Log.Exception(ex);
        }
    }
    
    private void TrackPostEditPromptCompletionDismissed(FeedPostEditPromptItem item)
    {
        try
        {
            _coreServices.MarketingTracker.TrackEvent("engagement_catch_completion_dismissed", new Dictionary<string, object>
            {
                ["catch_id"] = item.PostId,
                ["data_type"] = item.EventTrackingDataType,
                ["impression_id"] = item.ResponseId
            });
        }
        catch (Exception ex)
        {
            _coreServices.Log.Exception(ex);
        }
    }
    
    private void TrackPostEditPromptTap(FeedPostEditPromptItem item)
    {
        try
        {
            _coreServices.MarketingTracker.TrackEvent("engagement_catch_completion_tap", new Dictionary<string, object>
            {
                ["catch_id"] = item.PostId,
                ["data_type"] = item.EventTrackingDataType,
                ["position"] = item.PositionInPage.ToString(),
                ["page"] = item.Page.ToString(),
                ["impression_id"] = item.ResponseId
            });
        }
        catch (Exception ex)
        {
            _coreServices.Log.Exception(ex);
        }
    }
}

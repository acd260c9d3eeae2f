/*
 * Loads or receives an entity's feature feedback, turns each feature into a row view model through
 * the item builder, and exposes show and hide flags for the view. One of the two Initialize
 * overloads must run first: it records the entity, mode and row limit, and then Build replaces the
 * rows. The answer commands on each row call AnswerAsync, which posts or deletes the user's answer
 * and keeps _userFeatures and the row's Answer in step. ViewDestroy cancels the shared token that
 * both the network load and every answer call use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.CommunityFeedback;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CommunityFeedback;
using RenvaRex.Core.ViewModels.CommunityFeedback;
using RenvaRex.Core.ViewModels.Components.CommunityFeedback.Utilities;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

/// <summary>
/// The features of an entity as the community answered them. Read mode lists them (the first
/// maxFeaturesCountRead, the rest behind the expand toggle) and invites the user to contribute;
/// edit mode lets the user answer each feature yes, no or unknown, and tapping the chosen answer
/// again withdraws it. Every answer is sent at once.
/// </summary>
public class EntityFeaturesViewModelComponent : BaseViewModelComponent, IEntityFeaturesViewModelComponent
{
    private readonly IEntityFeaturesService _entityFeaturesService;
    private readonly IEntityFeatureFeedbackItemViewModelBuilder _itemBuilder;
    /// <summary>
    /// One source for the component's whole lifetime, cancelled by ViewDestroy. After that it stays
    /// cancelled, so any load or answer started later gets an already-cancelled token.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

    private string _entityId;
    private EntityType _entityType;
    private EntityFeaturesMode _mode;
    /// <summary>
    /// The number of rows shown while collapsed, set by SetUp from the read or edit limit for the
    /// current mode.
    /// </summary>
    private int _maxFeaturesCount;
    private List<EntityFeatureFeedback> _features = new List<EntityFeatureFeedback>();
    private List<UserEntityFeatureFeedback> _userFeatures = new List<UserEntityFeatureFeedback>();
    private List<EntityFeatureFeedbackItemViewModel> _allItems = new List<EntityFeatureFeedbackItemViewModel>();
    private bool _isLoading;
    private bool _isExpanded;

    public EntityFeaturesViewModelComponent(
        ICoreServices coreServices,
        IEntityFeaturesService entityFeaturesService,
        IEntityFeatureFeedbackItemViewModelBuilder itemBuilder,
        IMessageViewModelComponent messageViewModelComponent) : base(coreServices)
    {
        _entityFeaturesService = entityFeaturesService;
        _itemBuilder = itemBuilder;
        MessageViewModelComponent = messageViewModelComponent;

        ContributeCommand = new FAMvxAsyncCommand(ContributeAsync);
        ToggleExpandCommand = new FAMvxCommand(() => IsExpanded = !IsExpanded);
    }

    /// <summary>
    /// While collapsed, only the first _maxFeaturesCount rows show. With 7 rows and a limit of 5,
    /// Items yields rows 1 to 5 until IsExpanded becomes true, and a limit of zero or less yields
    /// nothing.
    /// </summary>
    public IEnumerable<EntityFeatureFeedbackItemViewModel> Items =>
        IsExpanded ? _allItems : _allItems.Take(_maxFeaturesCount).ToList();

    public string ContributeText => "Know this place? Tell other anglers what you found there.";

    public bool ShowContributeMessage => !IsLoading && _mode == EntityFeaturesMode.Read;

    public bool IsLoading
    {
        get => _isLoading;
        private set
        {
            SetProperty(ref _isLoading, value);
            // Every Show flag is gated on IsLoading, so they are all re-raised whenever it
            // changes.
            RaiseStateChanged();
        }
    }

    public bool ShowEditList => !IsLoading && _mode == EntityFeaturesMode.Edit && _allItems.Any();

    public bool ShowReadonlyList => !IsLoading && _mode == EntityFeaturesMode.Read && _allItems.Any();

    public bool ShowExpandToggle => _allItems.Count > _maxFeaturesCount;

    public string ExpandToggleText => IsExpanded ? "Show less" : "Show more";

    public bool IsExpanded
    {
        get => _isExpanded;
        private set
        {
            SetProperty(ref _isExpanded, value);
            RaisePropertyChanged(nameof(Items));
            RaisePropertyChanged(nameof(ExpandToggleText));
        }
    }

    public IMvxCommand ContributeCommand { get; }

    public IMvxCommand ToggleExpandCommand { get; }

    public IMessageViewModelComponent MessageViewModelComponent { get; }

    public async Task Initialize(string entityId, EntityType entityType, EntityFeaturesMode? forceMode, int maxFeaturesCountRead, int maxFeaturesCountEdit, CancellationToken cancellationToken)
    {
        SetUp(entityId, entityType, forceMode, maxFeaturesCountRead, maxFeaturesCountEdit);
        // The linked token is cancelled when either the caller's token or ViewDestroy fires.
        using var linked = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _cancellationTokenSource.Token);
        try
        {
            IsLoading = true;
            MessageViewModelComponent.ShowMessage = false;
            // The two requests run one after the other. If either one throws, Build is skipped and
            // the rows from any earlier Build stay in place.
            var features = await _entityFeaturesService.GetEntityFeaturesSummary(entityId, entityType, linked.Token);
            var userFeatures = await _entityFeaturesService.GetCurrentUserEntityFeaturesFeedback(entityId, entityType, linked.Token);
            Build(features, userFeatures);
        }
        catch (System.OperationCanceledException)
        {
        }
        catch (System.Exception ex)
        {
            // Any failure other than cancellation is shown in the message panel, while
            // cancellation is swallowed without a message.
            MessageViewModelComponent.Show(ex);
        }
        finally
        {
            IsLoading = false;
        }
    }

    /// <summary>
    /// For callers that already hold the feedback: no request is made, IsLoading is never set, and
    /// the message panel is left as it is.
    /// </summary>
    public Task Initialize(string entityId, EntityType entityType, EntityFeaturesMode? forceMode, int maxFeaturesCountRead, int maxFeaturesCountEdit, IEnumerable<EntityFeatureFeedback> entityFeaturesFeedback, IEnumerable<UserEntityFeatureFeedback> userFeaturesFeedback)
    {
        SetUp(entityId, entityType, forceMode, maxFeaturesCountRead, maxFeaturesCountEdit);
        Build(entityFeaturesFeedback, userFeaturesFeedback);
        return Task.CompletedTask;
    }

    public void ViewDestroy()
    {
        _cancellationTokenSource.Cancel();
    }

    private void SetUp(string entityId, EntityType entityType, EntityFeaturesMode? forceMode, int maxFeaturesCountRead, int maxFeaturesCountEdit)
    {
        _entityId = entityId;
        _entityType = entityType;
        // Without a forced mode the component is read-only. For example, forceMode Edit with a
        // read limit of 5 and an edit limit of 10 gives _maxFeaturesCount 10.
        _mode = forceMode ?? EntityFeaturesMode.Read;
        _maxFeaturesCount = _mode == EntityFeaturesMode.Edit ? maxFeaturesCountEdit : maxFeaturesCountRead;
    }

    private void Build(IEnumerable<EntityFeatureFeedback> features, IEnumerable<UserEntityFeatureFeedback> userFeatures)
    {
        // Null input becomes an empty list, which simply produces no rows.
        _features = features?.ToList() ?? new List<EntityFeatureFeedback>();
        _userFeatures = userFeatures?.ToList() ?? new List<UserEntityFeatureFeedback>();
        var isEditMode = _mode == EntityFeaturesMode.Edit;

        // One row per community feature, in the summary's order, so a feature the user answered
        // but the summary lacks gets no row. No select action is passed, so each row's
        // SelectedCommand is null.
        _allItems = _features
            .Select(f => _itemBuilder.Create(
                f,
                UserFeedbackFor(f.FeatureId),
                isEditMode,
                null,
                item => AnswerAsync(item, EntityFeatureFeedbackAnswer.Yes),
                item => AnswerAsync(item, EntityFeatureFeedbackAnswer.No),
                item => AnswerAsync(item, EntityFeatureFeedbackAnswer.Unknown)))
            .ToList();

        RaisePropertyChanged(nameof(Items));
        RaiseStateChanged();
    }

    /// <summary>
    /// Takes the first match, so any later entry with the same FeatureId is ignored.
    /// </summary>
    private UserEntityFeatureFeedback UserFeedbackFor(int featureId) =>
        _userFeatures.FirstOrDefault(u => u.FeatureId == featureId);

    /// <summary>
    /// Sends the answer, or withdraws it when it is the one already given.
    /// </summary>
    private Task AnswerAsync(EntityFeatureFeedbackItemViewModel item, EntityFeatureFeedbackAnswer answer)
    {
        return ExecuteProtected(async () =>
        {
            var current = UserFeedbackFor(item.FeatureId);
            // Tapping the answer already given withdraws it. If the current answer is Yes, tapping
            // Yes deletes it, while tapping No posts No.
            if (current?.Answer == answer)
            {
                await _entityFeaturesService.DeleteEntityFeatureFeedback(_entityId, _entityType, item.FeatureId, _cancellationTokenSource.Token);
                // Local state changes only after the server call returns, so a failed call leaves
                // both the list and the row unchanged.
                _userFeatures.Remove(current);
                item.Answer = null;
                return;
            }

            await _entityFeaturesService.PostEntityFeatureFeedback(_entityId, _entityType, item.FeatureId, answer, _cancellationTokenSource.Token);
            if (current == null)
            {
                _userFeatures.Add(new UserEntityFeatureFeedback { FeatureId = item.FeatureId, Answer = answer });
            }
            else
            {
                // A changed answer edits the existing entry in place, and that entry is the same
                // object held in _userFeatures.
                current.Answer = answer;
            }

            item.Answer = answer;
        });
    }

    private Task ContributeAsync()
    {
        return ExecuteProtected(async () =>
        {
            if (!_coreServices.UnverifiedUserService.IsUserVerified())
            {
                await _coreServices.UnverifiedUserService.HandleUnverifiedUser();
                return;
            }

            // Hands over the component's own lists, not copies, to the feedback screen.
            await _coreServices.NavigationService.Navigate<EntityFeaturesFeedbackViewModel, EntityFeaturesFeedbackViewModel.Parameters>(
                new EntityFeaturesFeedbackViewModel.Parameters
                {
                    EntityId = _entityId,
                    EntityType = _entityType,
                    EntityFeaturesFeedback = _features,
                    UserEntityFeaturesFeedback = _userFeatures,
                    AllowCommunityImagesUpload = true,
                });
        });
    }

    /// <summary>
    /// Raises every flag that depends on IsLoading, _mode or the row list. Build and the IsLoading
    /// setter both call it.
    /// </summary>
    private void RaiseStateChanged()
    {
        RaisePropertyChanged(nameof(ShowContributeMessage));
        RaisePropertyChanged(nameof(ShowEditList));
        RaisePropertyChanged(nameof(ShowReadonlyList));
        RaisePropertyChanged(nameof(ShowExpandToggle));
    }
}

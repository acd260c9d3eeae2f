/*
 * Lists the groups one user belongs to by reusing the shared groups list, which this class
 * supplies only with a data source and empty-state texts. The user id arrives as the navigation
 * parameter, is saved to and restored from the bundle, and goes to the groups data loader with
 * every page request. Prepare decides whether the user is the signed-in one, and that choice
 * changes only the empty-state title.
 */
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using RenvaRex.Core.Utilities.Marketing;
using Strings = RenvaRex.Core.Resources.Strings;

namespace RenvaRex.Core.ViewModels.Anglers;

public class UserGroupsViewModel : GroupsListViewModel, IMvxViewModel<string>
{
    #region cons

    /// <summary>
    /// This sets the screen names and a default empty message; GetEmptyMessageTitle later picks the
    /// title according to whose profile is shown.
    /// </summary>
    public UserGroupsViewModel(
        ICoreServices coreServices,
        IGroupsListDataLoader groupsListDataLoader,
        IGroupListItemBuilder groupListItemBuilder,
        IGroupBusinessRulesService groupBusinessRulesService,
        IMembershipLevelService membershipLevelService)
        : base(coreServices, groupsListDataLoader, groupListItemBuilder, groupBusinessRulesService, membershipLevelService)
    {
        ViewName = "Groups";
        Message = Resources.Strings.ThisAnglerDoesNotHaveAnyGroupsToShow;
        ShouldTrackScreenView = true;
        ViewNameForScreenTracking = "Angler - Groups";
    }

    #endregion

    #region prop

    private const string BundleKey = "UserGroupsViewModelBundleKey";

    private string _userId;

    private bool _viewingOwnProfile;
    
    protected override IList<string> BundleKeys { get; set; } = new List<string>
    {
        BundleKey
    };
    
    #endregion

    #region IMvxViewModel

    public void Prepare(string parameter)
    {
        _userId = parameter;
        
        // SelfUserCheck runs on the id just received, so own-profile detection follows the
        // parameter.
        _viewingOwnProfile = SelfUserCheck(_userId);
    }
    
    #endregion

    #region view model lifecycle

    protected override void SaveStateToBundle(IMvxBundle bundle)
    {
        base.SaveStateToBundle(bundle);

        // The id is already a string, so it is stored as is and read back under the same key in
        // OnSerializedDataRestored.
        bundle.Data[BundleKey] = _userId;
    }

    protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
    {
        if (bundleKey == BundleKey)
        {
            _userId = serializedParameter;
        }
    }

    #endregion
    
    #region methods

    /// <summary>
    /// The base calls this for each page. Every page is scoped to _userId, which must be set by
    /// Prepare or by a restore before the list loads.
    /// </summary>
    protected override async Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetGroups(string paginationToken, CancellationToken cancellationToken)
    {
        return await _groupsListDataLoader.GetUserGroups(_userId, paginationToken, cancellationToken);
    }
    
    protected override string GetEmptyMessageTitle()
    {
        return _viewingOwnProfile ? Strings.Groups_YouAreNotMemberAnyGroupTitle : Resources.Strings.ThisAnglerDoesNotHaveAnyGroupsToShow;
    }

    protected override string GetEmptyMessage()
    {
        return Strings.Groups_NotMemberAnyGroup;
    }

    protected override string GetEmptyMessageActionTitle()
    {
        return "Discover Groups";
    }

    /// <summary>
    /// The empty-state action opens the general groups screen, where groups can be discovered.
    /// </summary>
    protected override async Task MessageAction()
    {
        await NavigationService.Navigate<GroupsViewModel>();
    }

    #endregion
}

using MvvmCross.Navigation;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.ViewModels.Post;

namespace RenvaRex.Core.Utilities.Posts;

/// <summary>
/// The contents of the post menu that the platform's post menu shows: share the post and, for a
/// post by someone else, report it.
/// </summary>
public class PostMenuHelper : IPostMenuCore
{
    public const string ShareItemId = "share";
    public const string ReportItemId = "report";

    private readonly IPreferences _preferences;
    private readonly ISharingHelper _sharingHelper;
    private readonly IMvxNavigationService _navigationService;

    public PostMenuHelper(IPreferences preferences, ISharingHelper sharingHelper, IMvxNavigationService navigationService)
    {
        _preferences = preferences;
        _sharingHelper = sharingHelper;
        _navigationService = navigationService;
    }

    public void ShowPostMenu(IContextMenu contextMenu, IPost post, PostMenuSettings postMenuSettings)
    {
        if (post == null)
            return;

        var items = new List<MenuItem>
        {
            new MenuItem { Id = ShareItemId, Title = Strings.Share, Action = () => _sharingHelper.SharePost(post).FireAndForget() },
        };

        if (post.IdentityId != _preferences.UserId)
        {
            items.Add(new MenuItem
            {
                Id = ReportItemId,
                Title = Strings.ReportPost,
                IsDestructive = true,
                Action = () => _navigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(new ReportIssueViewModel.Parameters
                {
                    Id = post.Id,
                    PostType = (int)post.Type,
                    ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.Post,
                }).FireAndForget(),
            });
        }

        contextMenu.Show(new MenuArgs { Items = items });
    }
}

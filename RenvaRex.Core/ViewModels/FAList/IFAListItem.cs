/*
 * An older list item contract marked Obsolete, so any use of it raises a build warning. It has
 * settable image, title, subtitle and two right-side texts, along with visibility flags for those
 * texts, the left image, the follow button and the navigation arrow. It also exposes follow and
 * select commands.
 */
using System.Windows.Input;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.FAList;

[Obsolete]
public interface IFAListItem
{
    Media ImageMedia { get; set; }

    string TitleText { get; set; }

    string SubtitleText { get; set; }

    string RightTopText { get; set; }

    string RightBottomText { get; set; }

    bool IsSelected { get; set; }

    bool IsForPicker { get; set; }

    bool ShowRightTopText { get; set; }

    bool ShowRightBottomText { get; set; }

    bool ShowLeftImage { get; set; }

    bool ShowFollowButton { get; set; }

    bool IsUnfollowable { get; set; }

    bool ShowNavigationArrow { get; set; }

    ICommand FollowCommand { get; set; }

    IMvxCommand<ISelectableEntity> SelectedCommand { get; set; }
}

/*
 * Announcement content with a main action command and a command that takes a URL string to
 * navigate to.
 */
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Announcements;

public interface IAnnouncementViewModel
{
    string Content { get; }
    IMvxAsyncCommand MainActionCommand { get; }
    IMvxAsyncCommand<string> NavigateToUrlCommand { get; }
}

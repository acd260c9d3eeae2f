/*
 * Exposes a post view model's media commands, including removing one Media and closing the
 * new-image bubble.
 */
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface IMediaPostViewModel
{
    IMvxCommand CloseNewImageBubbleCommand { get; }
    IMvxCommand ChangeMediaCommand { get; }
    bool DisplayNewImageBubble { get; }
    bool AllowRemovingImages { get; }
    IMvxCommand<Media> RemoveMediaCommand { get; }
}

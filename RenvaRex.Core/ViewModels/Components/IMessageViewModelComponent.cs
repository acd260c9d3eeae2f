/*
 * Shows a message or an error within a view whose parent implements IReloadEnabled. A message can
 * come from a prepared ActionMessageModel, from an exception with optional text, or from a title
 * and body. The last form accepts optional primary and secondary async actions and defaults to
 * Normal image size and Square style.
 */
using RenvaRex.Core.Utilities.ViewModels;

namespace RenvaRex.Core.ViewModels.Components;

public interface IMessageViewModelComponent
{
    bool ShowMessage { get; set; }
    bool IsMessageHidden { get; }
    ActionMessageModel Message { get; set; }
    bool IsError { get; }
    bool IsMessage { get; }
    void Initialize(IReloadEnabled parent);
    void Show(ActionMessageModel actionMessageModel);
    void Show(Exception ex, string errorMessage = null);
    void Show(
        string title,
        string body,
        string image = null,
        string actionText = null,
        Func<Task> action = null,
        AMVImageSize imageSize = AMVImageSize.Normal,
        FAList.ImageStyle imageStyle = FAList.ImageStyle.Square,
        string secondaryActionText = null,
        Func<Task> secondaryAction = null);
}

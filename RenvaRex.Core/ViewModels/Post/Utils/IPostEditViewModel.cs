/*
 * Exposes whether a view model is editing an existing post.
 */
namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface IPostEditViewModel
{
    bool IsEditing { get; }
}

namespace RenvaRex.Core.ViewModels.Post.Utils;

/// <summary>
/// Saves the post being created or edited.
/// </summary>
public interface IPostCrudService
{
    Task SaveNewPost(IPostCreationState postState);

    Task SaveEditedPost(IPostCreationState postState);
}

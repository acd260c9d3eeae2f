using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Post.Utils;

namespace RenvaRex.Core.ViewModels.Post
{
    /// <summary>
    /// Base of the post add and edit screens: they work on the shared post creation state, and
    /// IsEditing tells an edit of an existing post from a new post.
    /// </summary>
    public abstract class PostBaseViewModel : BaseViewModel
    {
        protected readonly IPostCreationState PostState;

        protected PostBaseViewModel(ICoreServices coreServices, IPostCreationState postState)
            : base(coreServices)
        {
            PostState = postState;
        }

        public bool IsEditing => PostState?.IsEditing ?? false;
    }
}

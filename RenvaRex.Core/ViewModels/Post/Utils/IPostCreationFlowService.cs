/*
 * Drives post creation navigation: starting a post with an optional config, moving on from a given
 * step, and editing an existing post.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface IPostCreationFlowService
{
    Task StartNewPost(ViewModels.Medias.AddPostTypes postType, PostCreationState.PostCreationConfig config = null);
    Task NavigateToNextStep(PostCreationStep currentStep);
    Task EditPost(ViewModels.Medias.AddPostTypes postType, PostBase Post);
}

/*
 * Asynchronously checks a post and returns a boolean for its published state.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.Utilities.Posts;

public interface IPostPublishStatusValidator
{
    Task<bool> ValidatePostPublishedAsync(IPost post);
}

/*
 * Checks whether a post is published and, if not, shows a single-button alert that names the
 * post's entity type and asks the user to try again shortly. ValidatePostPublishedAsync awaits
 * that alert task before returning IsPublished, so a false result comes only after the alert
 * completes.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.Utilities.Posts
{
	public class PostPublishStatusValidator : IPostPublishStatusValidator
	{
		IUserInteraction _userInteraction;

		public PostPublishStatusValidator(IUserInteraction userInteraction)
		{
			_userInteraction = userInteraction;
		}

		public async Task<bool> ValidatePostPublishedAsync(IPost post)
		{
			await ShowAlertIfNotPublishedAsync(post.IsPublished, post.Type);
			return post.IsPublished;
		}

		public async Task ShowAlertIfNotPublishedAsync(bool isPublished, Enums.EntityType entityType)
		{
			if (!isPublished)
			{
                await _userInteraction.ShowAlertSingleOptionAsync(
                    Strings.AlmostThere,
                    string.Format(Strings.ThePostYouJustAddedIsStillBeingProcessedPleaseTryAgainInAFewSeconds, entityType.Singularize(false)),
                    Strings.OK,
                    "uploading_icon");
			}
		}
	}
}

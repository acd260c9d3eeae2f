using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Post;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Post.Utils;

/// <summary>
/// Saves the post of the creation flow through the post service: a new post (or, for a multi
/// post, each of its posts) is added with its own id and creation date, and its photos and videos
/// picked on the device go to the media outbox, which uploads them for the post; an edited post is
/// updated and announced, so screens showing it refresh.
/// </summary>
public class PostCrudService : IPostCrudService
{
    private readonly IPostService _postService;
    private readonly IMvxMessenger _messenger;
    private readonly IMediaOutbox _mediaOutbox;

    public PostCrudService(IPostService postService, IMvxMessenger messenger, IMediaOutbox mediaOutbox)
    {
        _postService = postService;
        _messenger = messenger;
        _mediaOutbox = mediaOutbox;
    }

    public async Task SaveNewPost(IPostCreationState postState)
    {
        var posts = postState.IsMultipost
            ? postState.Multiposts.Select(p => p.Post).ToList()
            : new List<PostBase> { postState.Post };

        foreach (var post in posts)
        {
            if (string.IsNullOrEmpty(post.Id) || post.Id == "INVALID ID")
            {
                post.Id = Guid.NewGuid().ToString();
            }

            if (post.CreationDate == 0)
            {
                post.CreationDate = DateTime.UtcNow.Epoch();
            }

            var id = await _postService.AddAsync(post, CancellationToken.None);
            if (!string.IsNullOrEmpty(id))
            {
                post.Id = id;
            }

            await _mediaOutbox.SubmitForUpload(post.Media?.Where(m => m.IsUnpublished), BlobContainers.Post, post.Title, post.Type, post.Id);
        }
    }

    public async Task SaveEditedPost(IPostCreationState postState)
    {
        var post = postState.Post;
        post.UpdateDate = DateTime.UtcNow.Epoch();

        await _postService.UpdateAsync(post, CancellationToken.None);
        _messenger.Publish(new PostMessage(this, PostMessage.Action.Update, post));
    }
}

/*
 * Holds the post that a creation or edit flow is working on, plus its flags, so every step reads
 * and writes one shared object. StartNewPost and EditPost first clear the last flow's flags with
 * Reset, then set the type, config and post. StartNewPost builds a fresh post for the type and
 * applies the config's community and shared post. SetAsMultiPost and SetAsSinglePost switch
 * between one post and several clones of a base post, and the Multipost methods move the current
 * post among them. SaveToBundle writes all fields as one JSON string under BundleKey, and
 * ReloadFromBundleIfNeeded reads it back only into a state holding no post.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Medias;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Post.Utils;

/// <summary>
/// The post being created or edited, shared by all steps of the creation flow. A new post starts
/// public and empty; the config can place it in a community or make it a share of another post.
/// With several media lists the flow becomes a multi post: one post per list, built from the shared
/// base post. The whole state can be saved to and restored from a bundle.
/// </summary>
public class PostCreationState : IPostCreationState
{
    /// <summary>
    /// TypeNameHandling.Auto writes a type name wherever the runtime type differs from the declared
    /// one, so a PostBase field holding a Catch or Report is read back as that subclass; save and
    /// reload use these same settings.
    /// </summary>
    private static readonly JsonSerializerSettings _bundleSettings = new JsonSerializerSettings
    {
        TypeNameHandling = TypeNameHandling.Auto
    };

    private readonly IPreferences _preferences;
    /// <summary>
    /// Replaced with a new list by Reset, SetAsMultiPost, SetAsSinglePost and a reload, so it is
    /// never null; only MultipostRemove changes a list in place.
    /// </summary>
    private List<PostState> _multiposts = new List<PostState>();

    public PostCreationState(IPreferences preferences)
    {
        _preferences = preferences;
    }

    /// <summary>
    /// The interface name serves as the key, so saving and reloading agree on it.
    /// </summary>
    public string BundleKey => nameof(IPostCreationState);
    public bool IsEditing { get; private set; }
    public bool IsMultipost { get; private set; }
    public PostBase MultipostBase { get; private set; }
    public IEnumerable<IPostState> Multiposts => _multiposts;
    public PostCreationConfig CreationConfig { get; private set; }
    public AddPostTypes PostType { get; private set; }
    public PostBase Post { get; set; }
    public IPostCreationState State => this;
    public MediaPickerLaunchParameters MediaParametes { get; set; }

    public bool ShouldRequestWeather { get; set; }
    public bool ShouldRequestLocationInfo { get; set; }
    public Coordinate ReportedLocation { get; set; }
    public bool HasUsedSearch { get; set; }
    public bool HasChangedProStats { get; set; }
    public bool HasKeptAutomaticallyRecognizedFishSpecies { get; set; }

    /// <summary>
    /// The token is checked once, before any change; everything after runs synchronously and the
    /// task is already complete.
    /// </summary>
    public Task StartNewPost(AddPostTypes postType, CancellationToken cancellationToken = default, PostCreationConfig config = null)
    {
        cancellationToken.ThrowIfCancellationRequested();

        Reset();
        PostType = postType;
        // A null config becomes an empty one, so CreationConfig.Community and PostShare can be
        // read below without a null check.
        CreationConfig = config ?? new PostCreationConfig();
        Post = CreatePost(postType);

        // A community post gets Custom privacy naming that community, replacing the Public privacy
        // that CreatePost set.
        if (CreationConfig.Community is Community community)
        {
            Post.Community = new IdDescription<string> { Id = community.Id, Description = community.Name };
            Post.CommunityType = community.Type;
            Post.Privacy = new Privacy
            {
                Type = Privacy.PrivacyType.Custom,
                CommunityId = community.Id,
                CommunityName = community.Name,
                CommunityPhoto = community.ProfilePhoto,
            };
        }

        // Only a share takes CreationConfig.PostShare; other types ignore it. With type Share and
        // no config, the embedded post is null.
        if (Post is PostShare share)
        {
            share.EmbeddedPost = CreationConfig.PostShare;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// The given post object itself becomes Post, so the steps change the caller's instance; the
    /// empty config means no community or share is applied.
    /// </summary>
    public void EditPost(AddPostTypes postType, PostBase post)
    {
        Reset();
        PostType = postType;
        CreationConfig = new PostCreationConfig();
        Post = post;
        IsEditing = true;
    }

    public void MultipostBaseAsCurrent()
    {
        Post = MultipostBase;
    }

    public void MultipostSetAsCurrent(PostBase post)
    {
        Post = post;
    }

    /// <summary>
    /// Removes every PostState whose Post is == to the given post; a post not in the list removes
    /// nothing.
    /// </summary>
    public void MultipostRemove(PostBase post)
    {
        _multiposts.RemoveAll(p => p.Post == post);
    }

    /// <summary>
    /// The current post becomes the shared base, and each media list gets its own copy of it.
    /// </summary>
    public void SetAsMultiPost(IReadOnlyList<IReadOnlyList<Media>> medias)
    {
        // On a repeat call the first base is kept, so new clones start from it and not from the
        // current post, which may be an earlier clone. Example: three lists give three clones of
        // base B; calling again with two lists still clones B and drops the three earlier entries.
        MultipostBase = IsMultipost ? MultipostBase : Post;
        IsMultipost = true;
        _multiposts = medias
            .Select(m =>
            {
                // Each list gets a fresh Clone of the base, and Media is then replaced by a new
                // list of that list's items. An empty medias gives IsMultipost true with no
                // multiposts.
                var post = MultipostBase.Clone();
                post.Media = m.ToList();
                return new PostState { PostType = PostType, Post = post };
            })
            .ToList();
    }

    /// <summary>
    /// Goes back to one post: the shared base.
    /// </summary>
    public void SetAsSinglePost()
    {
        // Post is set back only when a base exists; otherwise the current post stays as it is.
        if (IsMultipost && MultipostBase != null)
        {
            Post = MultipostBase;
        }

        IsMultipost = false;
        MultipostBase = null;
        _multiposts = new List<PostState>();
    }

    public void SaveToBundle(IMvxBundle bundle)
    {
        bundle.Data[BundleKey] = JsonConvert.SerializeObject(new Snapshot
        {
            IsEditing = IsEditing,
            IsMultipost = IsMultipost,
            MultipostBase = MultipostBase,
            Multiposts = _multiposts,
            CreationConfig = CreationConfig,
            PostType = PostType,
            Post = Post,
            MediaParametes = MediaParametes,
            ShouldRequestWeather = ShouldRequestWeather,
            ShouldRequestLocationInfo = ShouldRequestLocationInfo,
            ReportedLocation = ReportedLocation,
            HasUsedSearch = HasUsedSearch,
            HasChangedProStats = HasChangedProStats,
            HasKeptAutomaticallyRecognizedFishSpecies = HasKeptAutomaticallyRecognizedFishSpecies,
        }, _bundleSettings);
    }

    /// <summary>
    /// Restores only when the key is this state's and no post is held any more (the app was
    /// restarted), so a running flow is never overwritten.
    /// </summary>
    public void ReloadFromBundleIfNeeded(string bundleKey, string serializedParameter)
    {
        // Returns without change when the key is not this state's, a post is still held, or the
        // string is null or empty.
        if (bundleKey != BundleKey || Post != null || string.IsNullOrEmpty(serializedParameter))
        {
            return;
        }

        var snapshot = JsonConvert.DeserializeObject<Snapshot>(serializedParameter, _bundleSettings);
        if (snapshot == null)
        {
            return;
        }

        IsEditing = snapshot.IsEditing;
        IsMultipost = snapshot.IsMultipost;
        MultipostBase = snapshot.MultipostBase;
        // Null values from the JSON fall back to empty objects, so _multiposts stays non-null and
        // CreationConfig has a value, as after StartNewPost.
        _multiposts = snapshot.Multiposts ?? new List<PostState>();
        CreationConfig = snapshot.CreationConfig ?? new PostCreationConfig();
        PostType = snapshot.PostType;
        Post = snapshot.Post;
        MediaParametes = snapshot.MediaParametes;
        ShouldRequestWeather = snapshot.ShouldRequestWeather;
        ShouldRequestLocationInfo = snapshot.ShouldRequestLocationInfo;
        ReportedLocation = snapshot.ReportedLocation;
        HasUsedSearch = snapshot.HasUsedSearch;
        HasChangedProStats = snapshot.HasChangedProStats;
        HasKeptAutomaticallyRecognizedFishSpecies = snapshot.HasKeptAutomaticallyRecognizedFishSpecies;
    }

    /// <summary>
    /// PostType, CreationConfig and Post are left alone here, because each caller sets them right
    /// after.
    /// </summary>
    private void Reset()
    {
        IsEditing = false;
        IsMultipost = false;
        MultipostBase = null;
        _multiposts = new List<PostState>();
        MediaParametes = null;
        ShouldRequestWeather = false;
        ShouldRequestLocationInfo = false;
        ReportedLocation = null;
        HasUsedSearch = false;
        HasChangedProStats = false;
        HasKeptAutomaticallyRecognizedFishSpecies = false;
    }

    private PostBase CreatePost(AddPostTypes postType)
    {
        // With no preferences the user id is null. A catch gets the id through its constructor,
        // and every post gets it on UserId below.
        var userId = _preferences?.UserId;
        // Generic, and any type not listed, becomes a PhotoPost.
        PostBase post = postType switch
        {
            AddPostTypes.Catch => new Catch(userId, null),
            AddPostTypes.FishingSpot => new FishingSpot(),
            AddPostTypes.Report => new Report(),
            AddPostTypes.Share => new PostShare(),
            _ => new PhotoPost(),
        };

        post.UserId = userId;
        // ??= keeps a media list or privacy that the constructor may already have set.
        post.Media ??= new List<Media>();
        post.Privacy ??= new Privacy { Type = Privacy.PrivacyType.Public };
        return post;
    }

    /// <summary>
    /// Where a new post comes from and what it starts with.
    /// </summary>
    public class PostCreationConfig
    {
        /// <summary>
        /// The screen the flow was started from, for tracking.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// The community the post is made in, if any.
        /// </summary>
        public Community Community { get; set; }

        /// <summary>
        /// The post that a new share embeds.
        /// </summary>
        public PostBase PostShare { get; set; }
    }

    /// <summary>
    /// One post of a multi post. SetAsMultiPost sets only PostType and Post; the other fields keep
    /// their defaults here.
    /// </summary>
    private class PostState : IPostState
    {
        public AddPostTypes PostType { get; set; }
        public PostBase Post { get; set; }
        public bool IsMetadataUploaded { get; set; }
        public bool ShouldRequestWeather { get; set; }
        public Coordinate ReportedLocation { get; set; }
    }

    /// <summary>
    /// Mirrors the state's fields one by one; a state field left out of this class is not kept
    /// across a save and reload.
    /// </summary>
    private class Snapshot
    {
        public bool IsEditing { get; set; }
        public bool IsMultipost { get; set; }
        public PostBase MultipostBase { get; set; }
        public List<PostState> Multiposts { get; set; }
        public PostCreationConfig CreationConfig { get; set; }
        public AddPostTypes PostType { get; set; }
        public PostBase Post { get; set; }
        public MediaPickerLaunchParameters MediaParametes { get; set; }
        public bool ShouldRequestWeather { get; set; }
        public bool ShouldRequestLocationInfo { get; set; }
        public Coordinate ReportedLocation { get; set; }
        public bool HasUsedSearch { get; set; }
        public bool HasChangedProStats { get; set; }
        public bool HasKeptAutomaticallyRecognizedFishSpecies { get; set; }
    }
}

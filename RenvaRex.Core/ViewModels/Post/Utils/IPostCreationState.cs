/*
 * Declares the shared state of a post being created or edited. StartNewPost and EditPost begin the
 * flow for a post type. SetAsMultiPost and SetAsSinglePost switch between a single post and
 * several posts. The Multipost methods change which post is current or remove one. SaveToBundle
 * and ReloadFromBundleIfNeeded, keyed by BundleKey, write the state into an MvvmCross bundle and
 * restore it from a serialized parameter.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.ViewModels.Medias;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface IPostCreationState
{
    string BundleKey { get; }
    bool IsEditing { get; }
    bool IsMultipost { get; }
    PostBase MultipostBase { get; }
    IEnumerable<IPostState> Multiposts { get; }
    PostCreationState.PostCreationConfig CreationConfig { get; }
    AddPostTypes PostType { get; }
    PostBase Post { get; set; }

    /// <summary>
    /// The state as the media steps read it (State.Post, State.IsEditing, State.MediaParametes).
    /// </summary>
    IPostCreationState State { get; }

    /// <summary>
    /// The media picker's settings for the post being created; the picker writes the chosen media
    /// back into MediaItems.
    /// </summary>
    MediaPickerLaunchParameters MediaParametes { get; set; }

    bool ShouldRequestWeather { get; set; }
    bool ShouldRequestLocationInfo { get; set; }
    Coordinate ReportedLocation { get; set; }
    bool HasUsedSearch { get; set; }
    bool HasChangedProStats { get; set; }
    bool HasKeptAutomaticallyRecognizedFishSpecies { get; set; }

    /// <summary>
    /// cancellationToken and config both have defaults, so a caller may pass only the post type.
    /// </summary>
    Task StartNewPost(AddPostTypes postType, CancellationToken cancellationToken = default, PostCreationState.PostCreationConfig config = null);
    void EditPost(AddPostTypes postType, PostBase post);
    void MultipostBaseAsCurrent();
    void MultipostSetAsCurrent(PostBase post);
    void MultipostRemove(PostBase post);
    /// <summary>
    /// Takes a list of media lists, grouping the media so that several posts can be set up at once.
    /// </summary>
    void SetAsMultiPost(IReadOnlyList<IReadOnlyList<Media>> medias);
    void SetAsSinglePost();
    void SaveToBundle(IMvxBundle bundle);
    void ReloadFromBundleIfNeeded(string bundleKey, string serializedParameter);
}

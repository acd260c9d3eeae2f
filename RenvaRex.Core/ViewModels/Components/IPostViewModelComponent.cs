/*
 * Post actions: handling an entity tapped within post text, editing a post of a given entity type,
 * and opening an identity's profile.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.ViewModels.Components;

public interface IPostViewModelComponent
{
    string Source { get; set; }
    Task EntitySelectedOnText(FAEntity entity);
    Task EditAsync(PostBase post, EntityType entityType);
    Task ShowIdentityProfile(IIdentityEntity identityEntity);
}

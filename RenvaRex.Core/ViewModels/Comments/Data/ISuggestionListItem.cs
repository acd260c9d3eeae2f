using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Locations;
namespace RenvaRex.Core.ViewModels.Comments.Data;

/// <summary>
/// A mention suggestion with a handle that can be turned into an entity.
/// </summary>
public interface ISuggestionListItem : IId, INamedListItem, ISingleMediaEntity
{
    string Handle { get; }

    /// <summary>
    /// The kind of entity suggested, so a search can keep to one kind.
    /// </summary>
    EntityType Type { get; }

    FAEntity AsEntity();
}

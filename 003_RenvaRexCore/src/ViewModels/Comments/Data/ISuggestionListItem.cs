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

    FAEntity AsEntity();
}

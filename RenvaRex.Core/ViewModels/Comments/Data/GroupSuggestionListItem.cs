/*
 * Adapts a group search result into a two-line mention suggestion row. The constructor copies Id,
 * Name and Photo, leaving all three null when the model is null, and AsEntity turns the row into
 * an FAEntity with Name as Description and Type fixed to Group.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Suggestions;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Comments.Data;

/// <summary>
/// A mention suggestion row for a group.
/// </summary>
public class GroupSuggestionListItem : ISuggestionListItem, ITwoLinesListItem
{
    public GroupSuggestionListItem(GroupEntitySuggestionSearchItem model)
    {
        Id = model?.Id;
        Name = model?.Name;
        Photo = model?.Photo;
        // Groups carry no handle, so Handle starts null.
        Handle = null;
    }

    public string Id { get; set; }

    public AttributedText Name { get; set; }

    public Media Photo { get; set; }

    public string Handle { get; set; }

    public EntityType Type => EntityType.Group;

    public string Subtitle { get; set; }

    public FAEntity AsEntity() => new FAEntity
    {
        Id = Id,
        Description = Name,
        Type = Type,
        Photo = Photo,
    };
}

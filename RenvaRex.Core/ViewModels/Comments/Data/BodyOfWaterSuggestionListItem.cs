/*
 * Turns a body-of-water suggestion search result into a mention suggestion row, and that row into
 * an entity through AsEntity.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Suggestions;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Comments.Data;

/// <summary>
/// A mention suggestion row for a body of water.
/// </summary>
public class BodyOfWaterSuggestionListItem : ISuggestionListItem
{
    /// <summary>
    /// A null model gives a row whose Id, Name and Photo are all null.
    /// </summary>
    public BodyOfWaterSuggestionListItem(BodyOfWaterEntitySuggestionSearchItem model)
    {
        Id = model?.Id;
        Name = model?.Name;
        Photo = model?.Photo;
        // Handle is set to null here for every row; only a caller can set it later.
        Handle = null;
    }

    public string Id { get; set; }

    public AttributedText Name { get; set; }

    public Media Photo { get; set; }

    public string Handle { get; set; }

    public EntityType Type => EntityType.BodyOfWater;

    public string LocationAsString { get; set; }

    public string DistanceAsString { get; set; }

    /// <summary>
    /// The entity takes the row's name as its description.
    /// </summary>
    public FAEntity AsEntity() => new FAEntity
    {
        Id = Id,
        Description = Name,
        Type = Type,
        Photo = Photo,
    };
}

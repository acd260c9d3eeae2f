/*
 * Turns record filter options into list rows, adding an empty-result message and a loading row
 * where needed.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Records;
using RenvaRex.Core.ViewModels.Records.Data;
using RenvaRex.Core.ViewModels.Records.Helpers;

namespace RenvaRex.Core.ViewModels.Records.Builders;

/// <summary>
/// Rows of the record filter options: species and organizations carry their image.
/// </summary>
public class RecordSearchItemBuilder : IRecordSearchItemBuilder
{
    /// <summary>
    /// The page's options, then a loading row while a next page exists.
    /// </summary>
    public IEnumerable<IListItem> BuildItems(RecordsSearchArgs args, string pagination, IReadOnlyList<FishingRecordFilterModel> results, IListItem lastItem)
    {
        // Null results count as no options.
        var items = (results ?? Array.Empty<FishingRecordFilterModel>()).Select(BuildItem).ToList();
        // The empty message is added only when lastItem is null; with a lastItem, an empty page
        // yields no rows at all.
        if (items.Count == 0 && lastItem == null)
        {
            items.Add(BuildEmptyMessage(args?.SearchTerm));
        }

        // The pagination token is only tested for presence here.
        if (!string.IsNullOrEmpty(pagination))
        {
            items.Add(new LoadingIndicatorListItem());
        }

        return items;
    }

    public IListItem BuildItem(FishingRecordFilterModel model) => new RecordSearchListItem
    {
        Id = model.Id,
        Name = model.Name,
        Type = model.Type,
        Image = model switch
        {
            FishSpeciesFilterModel species => species.Image,
            OrganizationFilterModel organization => organization.Image,
            _ => null
        },
    };

    /// <summary>
    /// Blank or whitespace search text gives the general "no records" text; otherwise the
    /// description names what was searched for.
    /// </summary>
    public IListItem BuildEmptyMessage(string searchText) => new ActionMessageListItem
    {
        Title = Strings.NoResults,
        Description = string.IsNullOrWhiteSpace(searchText)
            ? Strings.NoRecordsFound
            : string.Format(Strings.LooksLikeXDidNotYieldAnyResults, searchText),
    };
}

/*
 * Builds the rows of the fishing record lists. BuildItems yields one group per owner that has
 * records: a header row, then record rows from BuildItem, cut to COLLAPSED_ITEMS unless expansion
 * is forced, and marked with the IGFA icon when the owner is that organization. Each row's
 * subtitle comes from FormatMeasure and FormatDate, the latter using the user's date format from
 * the preferences.
 */
using System.Globalization;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Records;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Records.Data;

namespace RenvaRex.Core.ViewModels.Records.Builders;

/// <summary>
/// Rows of the record lists: each owner (organization, state...) under its own header, its
/// records below, named after the species and category, with the measure and the catch date.
/// </summary>
public class RecordsItemBuilder : IRecordsItemBuilder
{
    /// <summary>
    /// Rows shown per owner unless the list is expanded.
    /// </summary>
    public const int COLLAPSED_ITEMS = 5;

    /// <summary>
    /// Read only for the user's date format when dates are written.
    /// </summary>
    private readonly IPreferences _preferences;

    public RecordsItemBuilder(IPreferences preferences)
    {
        _preferences = preferences;
    }

    /// <summary>
    /// Owners whose Items are null or empty are dropped, so no header appears without records; each
    /// group is built into its own list.
    /// </summary>
    public IEnumerable<IEnumerable<IListItem>> BuildItems(IReadOnlyList<FishingRecordByOwner> models, bool forceExpandItems)
        => (models ?? Array.Empty<FishingRecordByOwner>())
            .Where(m => m.Items?.Length > 0)
            .Select(m => BuildOwner(m, forceExpandItems).ToList())
            .ToList();

    /// <summary>
    /// History rows have no owner headers and keep the default icon.
    /// </summary>
    public IEnumerable<IListItem> BuildHistoryItems(IReadOnlyList<FishingRecordHeader> models)
        => (models ?? Array.Empty<FishingRecordHeader>()).Select(BuildItem).ToList();

    /// <summary>
    /// Blank parts are skipped in the name: species "Pike", category "All Tackle" and no
    /// subcategory give "Pike - All Tackle". Without a record the row falls back to the species
    /// photo and the Vacant status.
    /// </summary>
    public IListItem BuildItem(FishingRecordHeader model) => new RecordListItem
    {
        Id = model.Record?.RecordId,
        Name = string.Join(" - ", new[] { model.RecordItem?.FishSpecies?.Description, model.RecordItem?.Category, model.RecordItem?.SubCategory }
            .Where(s => !string.IsNullOrWhiteSpace(s))),
        Subtitle = string.Join(" • ", new[] { FormatMeasure(model), FormatDate(model.Record?.DateTime) }.Where(s => !string.IsNullOrEmpty(s))),
        Photo = model.Record?.Photo ?? model.RecordItem?.FishSpecies?.Photo,
        Status = model.Record?.Status ?? FishingRecordStatus.Vacant,
        IconType = RecordIconType.Other,
        ActionUrl = model.ActionUrl,
    };

    public ActionMessageModel BuildEmptyMessage(EntityType entityType) => new ActionMessageModel
    {
        Title = Strings.NoRecordsFound,
        Text = entityType == EntityType.BodyOfWater ? Strings.ThisWaterHasNoRecordsYet : Strings.ThisSpeciesHasNoRecordsYet,
        ImageName = "records_icon",
        ImageSize = AMVImageSize.Large,
        ImageStyle = ImageStyle.Square,
        Mode = BootInlineMode.Message,
    };

    private IEnumerable<IListItem> BuildOwner(FishingRecordByOwner model, bool forceExpandItems)
    {
        yield return new HeaderListItem { Name = model.Owner?.OwnerName };

        // Without forced expansion an owner with eight records shows only the first five.
        var records = forceExpandItems ? model.Items : model.Items.Take(COLLAPSED_ITEMS);
        foreach (var record in records)
        {
            // The cast holds because BuildItem always creates a RecordListItem.
            var item = (RecordListItem)BuildItem(record);
            item.IconType = IsIgfa(model.Owner) ? RecordIconType.IGFA : RecordIconType.Other;
            yield return item;
        }
    }

    /// <summary>
    /// The IGFA is the organization keeping the world records; its records get its icon.
    /// </summary>
    private static bool IsIgfa(RecordItemOwner owner)
        => owner?.OwnerType == FishingRecordOwnerType.Organization
            && owner.OwnerName?.Contains("IGFA", StringComparison.OrdinalIgnoreCase) == true;

    /// <summary>
    /// The measure the record is kept by: "12.5 kg (27 lb 9 oz)" or "85 cm (33.5 in)".
    /// </summary>
    private static string FormatMeasure(FishingRecordHeader model)
    {
        var record = model.Record;
        if (record == null)
        {
            return null;
        }

        // Any measurement type other than Length is shown as a weight.
        if (model.RecordItem?.MeasurementType == FishingRecordMeasurementType.Length)
        {
            // InvariantCulture keeps a dot as decimal separator; a length of 85.24 gives "85.2
            // cm", and the inches part is added only when LengthIn has a value. A missing length
            // gives null, so the subtitle shows just the date.
            return record.Length is decimal length
                ? string.Format(CultureInfo.InvariantCulture, "{0:0.#} cm", length) + (record.LengthIn is decimal inches ? string.Format(CultureInfo.InvariantCulture, " ({0:0.#} in)", inches) : "")
                : null;
        }

        // Weight shows up to two decimals, pounds and ounces as whole numbers, with ounces counted
        // as 0 when WeightOz is missing; a weight of 3 with no pounds gives "3 kg".
        return record.Weight is decimal weight
            ? string.Format(CultureInfo.InvariantCulture, "{0:0.##} kg", weight) + (record.WeightLb is decimal lb ? string.Format(CultureInfo.InvariantCulture, " ({0:0} lb {1:0} oz)", lb, record.WeightOz ?? 0) : "")
            : null;
    }

    /// <summary>
    /// A null conversion result leaves the date out of the subtitle.
    /// </summary>
    private string FormatDate(long? epochSeconds)
        => epochSeconds.ToDateTimeLocal()?.ToDateString(_preferences.UserPreferences.DateFormat.Id);
}

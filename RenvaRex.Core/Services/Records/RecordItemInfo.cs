/*
 * Describes the item a record is kept for: its section, category, species and how it is measured.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services.Records;

public class RecordItemInfo
{
    public string RecordItemId { get; set; }
    public string SectionId { get; set; }
    public string Category { get; set; }
    public string SubCategory { get; set; }
    public FishSpeciesInfo FishSpecies { get; set; }

    /// <summary>
    /// If left at its default, MeasurementType is 0, which matches neither Weight nor Length.
    /// </summary>
    public FishingRecordMeasurementType MeasurementType { get; set; }
}

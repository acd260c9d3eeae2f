/*
 * RecordInfo extends RecordInfoHeader with angler, tackle and place fields, so a full record also
 * carries every header field such as weights, length, status and photo.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Services.Records;

public class RecordInfo : RecordInfoHeader
{
    public string AnglerName { get; set; }
    public decimal? Girth { get; set; }
    public FishingMethod? Method { get; set; }
    public string Rod { get; set; }
    public string Reel { get; set; }
    public string Line { get; set; }
    public string LineSize { get; set; }
    public string LureBait { get; set; }
    public string City { get; set; }
    public string Place { get; set; }
    public string AnglerLocation { get; set; }
    public LocationInfo LocationInfo { get; set; }
}

public class RecordInfoHeader
{
    public string RecordId { get; set; }
    public decimal? Weight { get; set; }

    public decimal? WeightLb { get; set; }

    public decimal? WeightOz { get; set; }

    public decimal? Length { get; set; }

    public decimal? LengthIn { get; set; }
    /// <summary>
    /// If no status is set, the enum keeps its default of 0, which is Vacant.
    /// </summary>
    public FishingRecordStatus Status { get; set; }
    public DatePrecision? CatchDatePrecision { get; set; }
    /// <summary>
    /// DateTime is a nullable long, not a System.DateTime value.
    /// </summary>
    public long? DateTime { get; set; }
    public bool? IsTied { get; set; }

    public Media Photo { get; set; }
}

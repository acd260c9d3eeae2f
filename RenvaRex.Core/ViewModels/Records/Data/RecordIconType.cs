/*
 * The two icon kinds a record can show: IGFA or Other.
 */
namespace RenvaRex.Core.ViewModels.Records.Data;

public enum RecordIconType
{
    IGFA,
    Other,
}

using System.Collections.Generic;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.Models.Catches;

/// <summary>
/// A catch as shown in catch galleries; ResponseId is the server response it came in, used as the
/// impression id.
/// </summary>
public class CatchSummaryModel : IImpressionTrackableEntity, IResponseEntity, IId
{
    public string Id { get; set; }
    public string ResponseId { get; set; }
    public IList<Media> Media { get; set; }
    public long? UpdateDate { get; set; }
}

using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Marketing;

namespace RenvaRex.Core.Utilities.Marketing.Data;

/// <summary>
/// The texts and identity of a loaded ad, read from the ad by the data extractor.
/// </summary>
public class AdItemViewModel : IUnifiedAdData
{
    public EntityType Type => EntityType.Advertisement;

    public Ad Ad { get; set; }

    public string Id { get; set; }

    public FAEntity Identity { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }

    public string ActionText { get; set; }

    /// <summary>
    /// The list placeholder the ad fills.
    /// </summary>
    public string PlaceholderId { get; set; }

    public string ResponseId { get; set; }
}

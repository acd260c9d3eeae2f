using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.FishSpecies;

/// <summary>
/// An id and description pair (a species, a brand...) with its photo.
/// </summary>
public class IdDescriptionWithPhoto<T> : IdDescription<T>
{
    public Media Photo { get; set; }
}

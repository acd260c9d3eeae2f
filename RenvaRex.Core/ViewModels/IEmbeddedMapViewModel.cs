/*
 * Exposes a settable location and a settable default location as Points.
 */
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.ViewModels;

public interface IEmbeddedMapViewModel
{
    Point Location { get; set; }
    Point DefaultLocation { get; set; }
}

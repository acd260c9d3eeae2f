/*
 * Contract for any object that exposes one Media as FirstMedia.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Services.Imaging;

public interface ISingleMedia
{
    Media FirstMedia { get; }
}

/*
 * Maps a platform-specific int to a ConnectionType, where a null result is allowed.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services;

public interface IConnectionTypeTranslator
{
    ConnectionType? Translate(int platformSpecificConnectiontype);
}

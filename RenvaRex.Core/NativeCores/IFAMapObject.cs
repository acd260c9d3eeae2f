/*
 * Describes a map object identified by a read-only string Id.
 */
namespace RenvaRex.Core.NativeCores;

public interface IFAMapObject
{
    string Id { get; }
}

/*
 * Lists map display types, stored as ulong and numbered 0 to 4, with None last.
 */
namespace RenvaRex.Core.NativeCores;

public enum FAMapType : ulong
{
    Standard = 0,
    Satellite = 1,
    Hybrid = 2,
    Satellite3D = 3,
    None = 4
}

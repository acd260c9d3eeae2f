/*
 * Lists media kinds with explicit numeric values, Photo as 1 and Video as 2.
 */
namespace RenvaRex.Core.Models.Imaging
{
    public enum MediaTypes
    {
        Photo = 1,
        Video = 2,
    }
}

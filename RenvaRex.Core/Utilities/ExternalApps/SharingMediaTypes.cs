/*
 * Media kinds a share may contain: Text, which is 0 and the default, and Image.
 */
namespace RenvaRex.Core.Utilities.ExternalApps
{
    public enum SharingMediaTypes
    {
        Text, 
        Image
    }
}

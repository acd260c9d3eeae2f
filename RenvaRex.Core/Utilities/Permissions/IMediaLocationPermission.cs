namespace RenvaRex.Core.Utilities.Permissions
{
    /// <summary>
    /// Permission to read the location stored in the user's photos and videos; a separate type so
    /// it can be checked and requested through the device permissions service.
    /// </summary>
    public interface IMediaLocationPermission
    {
    }
}

using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;

namespace RenvaRex.Core.Utilities.Permissions
{
    /// <summary>
    /// All permission behavior comes from the Xamarin.Essentials base class; this type only adds
    /// the injectable interface.
    /// </summary>
    public class MediaLocationPermission : BasePlatformPermission, IMediaLocationPermission
    {
    }
}

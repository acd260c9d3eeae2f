using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace RenvaRex.Core.Utilities.Permissions
{
    /// <summary>
    /// All permission behavior comes from the Essentials base class; this type only adds
    /// the injectable interface.
    /// </summary>
    public class MediaLocationPermission : BasePlatformPermission, IMediaLocationPermission
    {
    }
}

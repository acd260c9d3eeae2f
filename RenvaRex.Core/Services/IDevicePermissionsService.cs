/*
 * Declares MAUI permission checks and requests through generics limited to BasePermission types
 * with a parameterless constructor, so an implementation can create the permission with new. It
 * also declares a media-permission helper and a way to open app settings.
 */
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public interface IDevicePermissionsService
    {
        Task<bool> ShouldShowRequestPermissionRationaleAsync<TPermission>()
            where TPermission : BasePermission, new();

        Task<PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : BasePermission, new();

        Task<PermissionStatus> RequestAsync<TPermission>()
            where TPermission : BasePermission, new();

        Task<PermissionStatus> EnsurePlatformMediaPermissions(bool canRequest);

        void OpenAppSettings();
    }
}

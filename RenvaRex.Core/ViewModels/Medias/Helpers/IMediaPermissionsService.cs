/*
 * Checks camera, library and storage permissions and can open the app settings. canRequest
 * defaults to false.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IMediaPermissionsService
{
    Task<bool> CanUseCamera();
    Task<bool> EnsureLibraryReadPermissions(bool canRequest = false);
    Task<bool> CanWriteToStorage();
    Task OpenAppSettings();
}

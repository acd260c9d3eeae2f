using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Medias.Helpers;

namespace RenvaRex.Droid.Services.Medias
{
	/// <summary>
	/// The media picker's permissions through the device permission service: the camera and
	/// storage writes are asked for when not yet granted; the library (the media read permissions
	/// of the Android version) is asked for only when the caller allows it.
	/// </summary>
	public class PlatformMediaPermissionsService : IMediaPermissionsService
	{
		private readonly IDevicePermissionsService _devicePermissionsService;

		public PlatformMediaPermissionsService(IDevicePermissionsService devicePermissionsService)
		{
			_devicePermissionsService = devicePermissionsService;
		}

		public Task<bool> CanUseCamera() => EnsureAsync<Permissions.Camera>();

		public async Task<bool> EnsureLibraryReadPermissions(bool canRequest = false)
		{
			return await _devicePermissionsService.EnsurePlatformMediaPermissions(canRequest) == PermissionStatus.Granted;
		}

		public Task<bool> CanWriteToStorage() => EnsureAsync<Permissions.StorageWrite>();

		public Task OpenAppSettings()
		{
			_devicePermissionsService.OpenAppSettings();
			return Task.CompletedTask;
		}

		private async Task<bool> EnsureAsync<TPermission>()
			where TPermission : Permissions.BasePermission, new()
		{
			var status = await _devicePermissionsService.CheckStatusAsync<TPermission>();
			if (status != PermissionStatus.Granted)
			{
				status = await _devicePermissionsService.RequestAsync<TPermission>();
			}

			return status == PermissionStatus.Granted;
		}
	}
}

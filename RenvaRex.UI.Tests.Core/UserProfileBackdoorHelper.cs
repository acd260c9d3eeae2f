using RenvaRex.Core.Services;
using RenvaRex.UI.Tests.Core.Models;
using MvvmCross;
using System.Threading;

namespace RenvaRex.UI.Tests.Core;

public class UserProfileBackdoorHelper
{
    IUserService userService;
    ITackleGearService gearService;
    IPreferences preferences;

    public UserProfileBackdoorHelper()
    {
        this.userService = Mvx.IoCProvider.Resolve<IUserService>();
        this.gearService = Mvx.IoCProvider.Resolve<ITackleGearService>();
        this.preferences = Mvx.IoCProvider.Resolve<IPreferences>();
    }

    public string RemoveProfilePhoto()
    {
        return WaitFor(async () =>
        {
            await userService.DeleteProfileImage(new System.Threading.CancellationToken());
            return true;
        });
    }

    public string RemoveCoverPhoto()
    {
        return WaitFor(async () =>
        {
            await this.userService.DeleteCoverImage(new CancellationToken());
            return true;
        });
    }

    public string RemoveGearItem(string id)
    {
        return WaitFor(() => this.gearService.RemoveItemFromMyTackleBox(id, new CancellationToken()));
    }

    public string RemoveBrand(string brandId)
    {
        // The brand is always removed as a Gear brand.
        return WaitFor(() => this.userService.RemoveAsync(this.preferences.UserId, brandId, RenvaRex.Core.Models.Brands.BrandType.Gear));
    }

    /// <summary>
    /// The back doors are called synchronously by name, so each waits for its deletion, off the
    /// calling thread, and answers its success: "False" when the API answers an error.
    /// </summary>
    private static string WaitFor(Func<Task<bool>> deletion)
    {
        try
        {
            return Task.Run(deletion).GetAwaiter().GetResult().ToString();
        }
        catch (ApiServiceException)
        {
            return false.ToString();
        }
    }
}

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
        // The back doors are called synchronously by name, so each waits for the deletion, off
        // the calling thread, and reports "False" when the API answers an error.
        try
        {
            Task.Run(() => userService.DeleteProfileImage(new System.Threading.CancellationToken())).GetAwaiter().GetResult();
        }
        catch (ApiServiceException)
        {
            return false.ToString();
        }

        return true.ToString();
    }

    public string RemoveCoverPhoto()
    {
        try
        {
            Task.Run(() => this.userService.DeleteCoverImage(new CancellationToken())).GetAwaiter().GetResult();
        }
        catch (ApiServiceException)
        {
            return false.ToString();
        }

        return true.ToString();
    }

    public string RemoveGearItem(string id)
    {
        try
        {
            return Task.Run(() => this.gearService.RemoveItemFromMyTackleBox(id, new CancellationToken())).GetAwaiter().GetResult().ToString();
        }
        catch (ApiServiceException)
        {
            return false.ToString();
        }
    }

    public string RemoveBrand(string brandId)
    {
        // The brand is always removed as a Gear brand.
        return Task.Run(() => this.userService.RemoveAsync(this.preferences.UserId, brandId, RenvaRex.Core.Models.Brands.BrandType.Gear)).GetAwaiter().GetResult().ToString();
    }
}

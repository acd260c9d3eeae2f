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
        // The calls below return without awaiting anything, and a fresh token never requests
        // cancellation.
        userService.DeleteProfileImage(new System.Threading.CancellationToken());

        // Reports "True" whether or not the deletion has finished or succeeded.
        return true.ToString();
    }

    public string RemoveCoverPhoto()
    {
        this.userService.DeleteCoverImage(new CancellationToken());

        return true.ToString();
    }

    public string RemoveGearItem(string id)
    {
        this.gearService.RemoveItemFromMyTackleBox(id, new CancellationToken());
        
        return true.ToString();
    }

    public string RemoveBrand(string brandId)
    {
        // The brand is always removed as a Gear brand.
        this.userService.RemoveAsync(this.preferences.UserId, brandId, RenvaRex.Core.Models.Brands.BrandType.Gear);

        return true.ToString();
    }
}

/*
 * Android registration of the shared map style logic, passing the JSON service to its base.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Droid.Services
{
    public class GoogleMapsStyle : BaseGoogleMapsStyle
    {
        public GoogleMapsStyle(IJsonService jsonService) : base(jsonService)
        {

        }
    }
}

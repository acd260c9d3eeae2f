/*
 * Reports every registration type as available on Android except SMS.
 */
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.SocialLogins;

namespace RenvaRex.Droid.Utilities.SocialLogins
{
    public class SocialLoginAvailability : ISocialLoginAvailability
    {
        public bool IsAvailable(RegisterType type)
        {
            return type != RegisterType.SMS;
        }
    }
}

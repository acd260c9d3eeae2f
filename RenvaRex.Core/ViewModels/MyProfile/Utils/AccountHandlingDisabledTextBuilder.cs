/*
 * Chooses the text that explains why account handling is disabled for a membership. It returns an
 * empty string when the flag is false. Otherwise it checks complimentary status first, then
 * compares the store the subscription came from with the device platform, and returns empty when
 * no case matches.
 */
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Monetization;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils
{
    public interface IAccountHandlingDisabledTextBuilder
    {
        string Build(bool showAccountHandlingDisabledMessage, MembershipLevels levels, MembershipVipSubscription vipSubscription);
    }
    public class AccountHandlingDisabledTextBuilder(IDeviceInfoPlugin deviceInfoPlugin) : IAccountHandlingDisabledTextBuilder
    {
        public string Build(bool showAccountHandlingDisabledMessage, MembershipLevels levels, MembershipVipSubscription vipSubscription)
        {
            // The result stays empty whenever no branch below assigns a message.
            var message = "";
            if (showAccountHandlingDisabledMessage)
            {
                // Ambassador or complimentary VIP status takes priority over any subscription
                // platform, so vipSubscription is not read in this case.
                if (levels.IsAmbassador || levels.IsComplimentaryVip)
                {
                    // With an expiration timestamp, the date is converted to local time and
                    // formatted as abbreviated month, unpadded day and four-digit year; without
                    // one, a generic complimentary text is used.
                    if (levels.VipFlagExpirationDate is long expirationDate)
                    {
                        var dateToShow = expirationDate.ToDateTimeLocal().Value.ToString("MMM d, yyyy");
                        message = $"Complimentary membership until {dateToShow} • No cancellation needed.";
                    }
                    else
                    {
                        message = "This is a complimentary membership • No cancellation needed.";
                    }
                }
                else if (vipSubscription.Platform == InAppProductPlatform.Apple && deviceInfoPlugin.IsAndroid)
                {
                    // An Apple subscription seen on an Android device.
                    message = "This membership is managed through your Apple App Store account. Visit your Apple account online to manage your subscription.";
                }
                else if (vipSubscription.Platform == InAppProductPlatform.Google && deviceInfoPlugin.IsIphone)
                {
                    // A Google subscription seen on an iPhone.
                    message = "This membership is managed through your Google Play account. Visit your Google account online to manage your subscription.";
                }
                else if (vipSubscription.Platform == InAppProductPlatform.Google)
                {
                    // Reached for a Google subscription on any device that is not an iPhone.
                    message = "This membership is linked through a different  Google Play ID. Sign in with the correct user.";
                }
                else if (vipSubscription.Platform == InAppProductPlatform.Apple)
                {
                    // An Apple subscription on a device that is not Android; the text is the same
                    // as in the Apple-on-Android case.
                    message = "This membership is managed through your Apple App Store account. Visit your Apple account online to manage your subscription.";
                }
            }

            return message;
        }
    }
}

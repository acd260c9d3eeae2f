/*
 * Reports whether a social login of the given registration type is available.
 */
namespace RenvaRex.Core.Utilities.SocialLogins
{
    public interface ISocialLoginAvailability
    {
        bool IsAvailable(RegisterType type);
    }
}

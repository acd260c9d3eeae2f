/*
 * Google and Apple sign-in, each flagging whether the user may cancel.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Services;

public interface IThirdPartyLoginService
{
    Task<SocialLoginResponse> LoginWithGoogleAsync(bool allowCancel);

    Task<SocialLoginResponse> LoginWithAppleAsync(bool allowCancel);
}

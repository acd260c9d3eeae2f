namespace RenvaRex.Core.Services;

/// <summary>
/// Result of a Google or Apple sign-in.
/// </summary>
public class SocialLoginResponse
{
}

/*
 * Receives the outcome of an Apple sign-in: success with its code and token, failure, or
 * cancellation.
 */
namespace RenvaRex.Droid.Utilities.AppleSignIn;

public interface ISignInWithAppleCallback
{
    void OnSignInWithAppleSuccess(string authorizationCode, string idToken);
    void OnSignInWithAppleFailure(Exception error);
    void OnSignInWithAppleCancel();
}

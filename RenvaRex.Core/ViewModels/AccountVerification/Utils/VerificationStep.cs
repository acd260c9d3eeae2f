/*
 * Steps of account verification: home, user data and code.
 */
namespace RenvaRex.Core.ViewModels.AccountVerification.Utils;

public enum VerificationStep
{
    Home,
    UserData,
    Code,
}

/*
 * Verification channel, either email or SMS.
 */
namespace RenvaRex.Core.ViewModels.AccountVerification.Utils;

public enum VerificationType
{
    Email,
    SMS
}

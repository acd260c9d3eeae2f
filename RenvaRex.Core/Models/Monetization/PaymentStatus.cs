/*
 * Gives the outcome of a payment: success, failure or delay.
 */
namespace RenvaRex.Core.Models.Monetization;

public enum PaymentStatus
{
    Success,
    Failed,
    Delayed
}

/*
 * Gives the unit of a billing period: day, week, month or year.
 */
namespace RenvaRex.Core.Models.Monetization;

public enum BillingPeriodType
{
    Day,
    Week,
    Month,
    Year
}

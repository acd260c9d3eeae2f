namespace RenvaRex.Core.Models.Discounts
{
    /// <summary>
    /// The values 1 and 2 must be kept as they are.
    /// </summary>
    public enum OfferType
    {
        Regular = 1,

        VipExclusive = 2,
    }
}

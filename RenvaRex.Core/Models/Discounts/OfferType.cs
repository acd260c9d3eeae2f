namespace RenvaRex.Core.Models.Discounts
{
    /// <summary>
    /// The values 1 and 2 must be kept as they are.
    /// </summary>
    public enum OfferType
    {
        /// <summary>
        /// No offer type was given.
        /// </summary>
        Unknown = 0,

        Regular = 1,

        VipExclusive = 2,
    }
}

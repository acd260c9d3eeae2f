/*
 * Combines a plan, its discount and a store product into one InAppProduct.
 */
using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Core.Utilities.Monetization;

public interface IInAppProductBuilder
{
    InAppProduct Build(Plan plan, PlanDiscount discount, IStoreProduct storeProduct);
}

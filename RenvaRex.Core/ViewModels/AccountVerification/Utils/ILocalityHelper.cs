using System;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.ViewModels.AccountVerification.Utils
{
    /// <summary>
    /// Lets the user pick a country, state or area. Each picker reads the current location through
    /// the delegate when it runs (the state and area lists depend on the chosen country and state)
    /// and returns null when the user cancels.
    /// </summary>
    public interface ILocalityHelper
    {
        Task<IdDescription<long>> SelectCountryAsync(Func<LocationInfo> currentLocation);

        Task<IdDescription<long>> SelectStateAsync(Func<LocationInfo> currentLocation);

        Task<IdDescription<long>> SelectAreaAsync(Func<LocationInfo> currentLocation);
    }
}

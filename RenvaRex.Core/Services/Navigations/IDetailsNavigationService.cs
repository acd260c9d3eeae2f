/*
 * Shows details for an identifiable entity, with optional preferences that may be null.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services.Navigations;

public interface IDetailsNavigationService
{
    Task ShowDetailsAsync(IIdentifiableEntityType entity, DetailsPreferences? preferences = null);
}

/*
 * Quick actions component bound to a DiscoverMapViewModel through Initialize.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IDiscoverMapQuickActionsViewModelComponent : IMapQuickActionsViewModelComponent
{
    void Initialize(DiscoverMapViewModel viewModel);
}

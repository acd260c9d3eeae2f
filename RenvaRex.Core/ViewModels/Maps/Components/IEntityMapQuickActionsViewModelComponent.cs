/*
 * Quick actions component bound to an EntityDiscoverMapViewModel through Initialize.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IEntityMapQuickActionsViewModelComponent : IMapQuickActionsViewModelComponent
{
    void Initialize(EntityDiscoverMapViewModel viewModel);
}

/*
 * Creates the admin component that handles a given admin action.
 */
using RenvaRex.Core.ViewModels.Admin.Components;

namespace RenvaRex.Core.ViewModels.Admin.Utils;

public interface IAdminViewModelComponentFactory
{
    IAdminViewModelComponent Create(AdminAction action);
}

/*
 * Builds list items for followed entities of an entity type, using follow and show-detail commands
 * given through Initialize.
 */
using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Anglers.Utils;

public interface IFollowingListBuilderFacade
{
    /// <summary>
    /// The explicit public modifier on an interface member is allowed from C# 8 and changes
    /// nothing.
    /// </summary>
    public void Initialize(MvvmCross.Commands.IMvxCommand<FAListDataItem> followCommand,
        MvvmCross.Commands.IMvxCommand<FAListDataItem> showDetailCommand);
    IList<IFAItem> BuildListItems(EntityType entityType, IList<IFollowableEntity> following);
    /// <summary>
    /// Fills an existing data item from a model instead of returning a new one.
    /// </summary>
    void BuildListItem(FAListDataItem item, EntityType entityType, IFollowableEntity model);
}

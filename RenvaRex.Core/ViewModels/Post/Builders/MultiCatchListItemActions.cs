/*
 * Holds one asynchronous callback for each action a multi-catch list row offers.
 * MultiCatchListItemBuilder.Create wraps each callback in a command typed on MultiCatchListItem
 * and stores it on the new item, so these delegates must be set before Create runs.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.ViewModels.Post.Items;

namespace RenvaRex.Core.ViewModels.Post.Builders;

public class MultiCatchListItemActions
{
    public Func<MultiCatchListItem, Task> ChangeLocationAction { get; set; }

    public Func<MultiCatchListItem, Task> ChangeMediaAction { get; set; }

    public Func<MultiCatchListItem, Task> ChangeFishSpeciesAction { get; set; }

    public Func<MultiCatchListItem, Task> ChangeMeasurementsAction { get; set; }

    public Func<MultiCatchListItem, Task> ChangeGearAction { get; set; }

    public Func<MultiCatchListItem, Task> ChangeMethodAction { get; set; }

    public Func<MultiCatchListItem, Task> RemovePostAction { get; set; }

    public Func<MultiCatchListItem, Task> EditPostAction { get; set; }
}

/*
 * Places a toolbar item in a group and assigns its collapse priority. Constructors that receive no
 * group create a fresh one with a generated Id, in the section given or else the top section.
 * Equality compares group and priority, and two generated-Id groups count as equal when their
 * section and flag match.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public class MapToolbarItemBehaviour
{
    public MapToolbarGroup Group { get; set; } = new MapToolbarGroup();

    public MapToolbarItemPriority PriorityOrder { get; set; }
        = MapToolbarItemPriority.CollapseIfNeeded;

    public MapToolbarItemBehaviour()
    {
    }

    public MapToolbarItemBehaviour(MapToolbarGroup group, MapToolbarItemPriority priorityOrder)
    {
        Group = group;
        PriorityOrder = priorityOrder;
    }

    public MapToolbarItemBehaviour(MapToolbarSection section, MapToolbarItemPriority priorityOrder =
        MapToolbarItemPriority.CollapseIfNeeded)
    {
        Group = new MapToolbarGroup
        {
            Section = section,
        };

        PriorityOrder = priorityOrder;
    }

    public MapToolbarItemBehaviour(MapToolbarItemPriority priorityOrder)
    {
        Group = new MapToolbarGroup();
        PriorityOrder = priorityOrder;
    }

    public override int GetHashCode()
    {
        // PriorityOrder feeds the hash only when Group is null; otherwise the group's hash stands
        // alone, and equal behaviours share it.
        return Group?.GetHashCode() ?? PriorityOrder.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj is not MapToolbarItemBehaviour behaviourToCompare)
        {
            return false;
        }

        if (!behaviourToCompare.Group.Equals(Group))
        {
            return false;
        }

        if (!behaviourToCompare.PriorityOrder.Equals(PriorityOrder))
        {
            return false;
        }

        return true;
    }
}

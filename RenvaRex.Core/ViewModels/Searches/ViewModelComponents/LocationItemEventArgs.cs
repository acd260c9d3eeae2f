/*
 * Event data pairing a list item with a location entity, both set once in the constructor and
 * exposed as read-only fields.
 */
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.ViewModels.FAList;
using System;

namespace RenvaRex.Core.ViewModels.Searches.ViewModelComponents
{
    public class LocationItemEventArgs : EventArgs
    {
        public readonly IFAItem FAItem;
        public readonly IReadonlyEntity LocationEntity;

        public LocationItemEventArgs(IFAItem item, IReadonlyEntity locationEntity)
        {
            FAItem = item;
            LocationEntity = locationEntity;
        }
    }
}

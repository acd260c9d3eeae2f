/*
 * Plain data for one map marker: an identifier, a coordinate, an optional entity type and z-order,
 * and a selection flag.
 */
using System;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Maps
{
    public class MarkerDefinition
    {
        public string Id { get; set; }
        public Coordinate Position { get; set; }
        public EntityType? Type { get; set; }
        public bool IsSelected { get; set; }
        public int? ZIndex { get; set; }
    }
}

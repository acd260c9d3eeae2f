/*
 * Search arguments that add a tag, a map region and the user's location, and compare by value, so
 * two args built from the same inputs count as equal.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

public class GlobalSearchArgs : SearchArgs
{
    public string Tag { get; set; }
    public MapRegion MapRegion { get; set; }
    public Coordinate MyLocation { get; set; }

    /// <summary>
    /// The hash comes from the first non-null field, checked in the order term, tag, region,
    /// location. Equal args share that first field, so they always hash alike. Args that share only
    /// a term also collide, and Equals then tells them apart.
    /// </summary>
    public override int GetHashCode() => this.SearchTerm?.GetHashCode() ?? this.Tag?.GetHashCode() ?? this.MapRegion?.GetHashCode() ?? this.MyLocation?.GetHashCode() ?? 0;
    public override bool Equals(object obj)
    { 
        var other = obj as GlobalSearchArgs;
        if (other is null)
            return false;

        // Each field must be equal. Two args that share a null field are equal on that field.
        return object.Equals(other.SearchTerm, this.SearchTerm)
               && object.Equals(other.Tag, this.Tag)
               && object.Equals(other.MapRegion, this.MapRegion)
               && object.Equals(other.MyLocation, this.MyLocation); 
    }
}

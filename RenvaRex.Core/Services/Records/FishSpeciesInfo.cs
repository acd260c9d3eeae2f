/*
 * A species entry that works as a named entity: Type is always FishSpecies, and Name hides the
 * base Name by returning Description, so both read the same AttributedText.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Services.Records;

public class FishSpeciesInfo : IdDescriptionWithPhoto<string>, INamedEntity
{
    public EntityType Type => EntityType.FishSpecies;
    
    public new AttributedText Name => Description;

    public string ScientificName { get; set; }

    public FishSpeciesInfo()
    {
        
    }
}

/*
 * Filter options for record searches and the query built from the chosen ones.
 * FishingRecordFilterModel is deserialized through FishingRecordFilterModelDataConverter, which
 * picks a subclass from the JSON type number so fields such as Image or Distance can be filled.
 * RecordFilterQuery holds one name/id pair per filter kind. With returns a changed copy, NameFor
 * reads a name back, and EnumerateParameters turns the ids that are set into query-string pieces
 * for the records service.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenvaRex.Core.Services.Records;

[JsonConverter(typeof(FishingRecordFilterModelDataConverter))]
public class FishingRecordFilterModel : IId
{
    public RecordFilterItemType Type { get; set; }
    public string Id { get; set; }
    public string Name { get; set; }
}

public class CountryFilterModel : FishingRecordFilterModel
{
    public bool? IsCurrentCountry { get; set; }
}

public class OrganizationFilterModel : FishingRecordFilterModel
{
    public Media Image { get; set; }
}

public class FishSpeciesFilterModel : FishingRecordFilterModel
{
    public string ScientificName { get; set; }
    public Media Image { get; set; }
}

public class BodyOfWaterFilterModel : FishingRecordFilterModel
{
    public LocationInfo LocationInfo { get; set; }
    public double? Distance { get; set; }
}

/// <summary>
/// This is a struct, so assigning it or calling With copies it, and changing a copy leaves the
/// original untouched. Its default value has every pair empty and yields no parameters.
/// </summary>
public struct RecordFilterQuery
{
    public struct NameIdPair
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }

    public NameIdPair Organization { get; set; }
    public NameIdPair FishSpecies { get; set; }
    public NameIdPair BodyOfWater { get; set; }
    public NameIdPair Country { get; set; }
    public NameIdPair State { get; set; }
    public NameIdPair PredefinedFilter { get; set; }
    public NameIdPair Category { get; set; }

    /// <summary>
    /// Emits one key=value piece for each non-blank id, in a fixed order: owner, predefined filter,
    /// species, water, country, state, category. Whitespace-only ids are skipped. Example:
    /// Organization.Id 12 and FishSpecies.Id 7 give ownerId=12, then fishSpeciesId=7.
    /// </summary>
    public IEnumerable<string> EnumerateParameters()
    {

        if (!string.IsNullOrWhiteSpace(Organization.Id))
        {
            yield return $"ownerId={Organization.Id}";
        }

        if (!string.IsNullOrWhiteSpace(PredefinedFilter.Id))
        {
            yield return $"predefinedFilter={PredefinedFilter.Id}";
        }

        if (!string.IsNullOrWhiteSpace(FishSpecies.Id))
        {
            yield return $"fishSpeciesId={FishSpecies.Id}";
        }

        if (!string.IsNullOrWhiteSpace(BodyOfWater.Id))
        {
            yield return $"bodyOfWaterId={BodyOfWater.Id}";
        }

        if (!string.IsNullOrWhiteSpace(Country.Id))
        {
            yield return $"countryId={Country.Id}";
        }

        if (!string.IsNullOrWhiteSpace(State.Id))
        {
            yield return $"stateId={State.Id}";
        }
        if (!string.IsNullOrWhiteSpace(Category.Id))
        {
            // Only the category id is URL-encoded, so a category Fly & Spin becomes
            // category=Fly+%26+Spin.
            yield return $"category={System.Net.WebUtility.UrlEncode(Category.Id)}";
        }
    }

    /// <summary>
    /// Any type outside the seven known members returns an empty string.
    /// </summary>
    public string NameFor(RecordFilterItemType type)
    {
        return type switch
        {
            RecordFilterItemType.Waters => BodyOfWater.Name,
            RecordFilterItemType.PredefinedFilters => PredefinedFilter.Name,
            RecordFilterItemType.Categories => Category.Name,
            RecordFilterItemType.Countries => Country.Name,
            RecordFilterItemType.States => State.Name,
            RecordFilterItemType.Organizations => Organization.Name,
            RecordFilterItemType.Species => FishSpecies.Name,
            _ => string.Empty
        };
    }
    /// <summary>
    /// Copies this struct, replaces the one pair that matches type, and returns the copy; a type
    /// with no match returns an unchanged copy. Example: q.With(Species, "7", "Pike") leaves q as
    /// it was and returns a query whose FishSpecies is (7, Pike).
    /// </summary>
    public RecordFilterQuery With(RecordFilterItemType type, string id, string name)
    {
        var query = this;
        var obj = new NameIdPair
        {
            Id = id,
            Name = name
        };

        switch(type)
        {
            case RecordFilterItemType.Waters:
                query.BodyOfWater = obj;
                break;
            case RecordFilterItemType.PredefinedFilters:
                query.PredefinedFilter = obj;
                break;
            case RecordFilterItemType.Categories:
                query.Category = obj;
                break;
            case RecordFilterItemType.Countries:
                query.Country = obj;
                break;
            case RecordFilterItemType.States:
                query.State = obj;
                break;
            case RecordFilterItemType.Organizations:
                query.Organization = obj;
                break;
            case RecordFilterItemType.Species:
                query.FishSpecies = obj;
                break;
        }

        return query;
    }
}

public class FishingRecordFilterModelDataConverter : FACreationConverter<FishingRecordFilterModel>
{
    public override FishingRecordFilterModel Create(Type objectType, JObject jObject)
    {
        FishingRecordFilterModel data;

        // Reads the type property as a nullable int; a missing property gives null and falls
        // through to the plain base model.
        if ((RecordFilterItemType?)(int?)jObject.Property("type") is { } type)
        {
            // Waters, Species, Countries and Organizations get their own subclasses;
            // PredefinedFilters, States, Categories and any unknown number get the base model.
            // Example: type 6 gives BodyOfWaterFilterModel.
            switch (type)
            {
                case RecordFilterItemType.Waters:
                    data = new BodyOfWaterFilterModel();
                    break;
                case RecordFilterItemType.Species:
                    data = new FishSpeciesFilterModel();
                    break;
                case RecordFilterItemType.Countries:
                    data = new CountryFilterModel();
                    break;
                case RecordFilterItemType.Organizations:
                    data = new OrganizationFilterModel();
                    break;
                default:
                    data = new FishingRecordFilterModel();
                    break;
            }
        }
        else
        {
            data = new FishingRecordFilterModel();
        }

        // The instance is returned empty, since only type is read from jObject here.
        return data;
    }
}

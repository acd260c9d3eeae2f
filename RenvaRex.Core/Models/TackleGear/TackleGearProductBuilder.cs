/*
 * Collects category, manufacturer and product group choices step by step, then produces a new
 * TackleGearProduct with a fresh id. The With methods overwrite the private fields and return the
 * same builder for chaining. The Clear methods reset choices so that Build substitutes empty
 * values. Only the private fields are serialized, so a partly filled builder can be saved and
 * restored.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;
using Newtonsoft.Json;
using IdDescription = RenvaRex.Core.Models.Common.IdDescription<int>;

namespace RenvaRex.Core.Models.TackleGear;

/// <summary>
/// With OptIn, only the [JsonProperty] fields are written, and the computed public getters are not.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class TackleGearProductBuilder
{
    public TackleGearProductBuilder()
    {
        //needed for serialization
    }
    [JsonProperty]
    private IdDescription _category = null!;

    [JsonProperty]
    IdDescriptionWithPhoto<string> _manufacturer = null;

    [JsonProperty]
    private IdDescription<string> _productGroup = null;

    /// <summary>
    /// Returns a copy, so callers cannot mutate the builder's state. It needs WithCategory to have
    /// run first, because _category starts null.
    /// </summary>
    public IdDescription Category => new IdDescription
    {
        Id = _category.Id,
        Description = _category.Description
    };

    /// <summary>
    /// Needs WithManufacturer since construction or since the last ClearManufacturer; otherwise
    /// _manufacturer is null.
    /// </summary>
    public IdDescription<string> Manufacturer
    {
        get
        {
            return new IdDescription<string>
            {
                Id = _manufacturer.Id,
                Description = _manufacturer.Description
            };
        }
    }

    /// <summary>
    /// Needs WithProductGroup since construction or since the last ClearProductGroup.
    /// </summary>
    public IdDescription<string> ProductGroup
    {
        get
        {
            return new IdDescription<string>
            {
                Id = _productGroup.Id,
                Description = _productGroup.Description
            };
        }
    }

    public TackleGearProductBuilder WithCategory(int id, string description)
    {
        _category = new IdDescription
        {
            Id = id,
            Description = description
        };
        return this;
    }

    public TackleGearProductBuilder WithManufacturer(string id, string description)
    {
        _manufacturer = new IdDescriptionWithPhoto<string>
        {
            Id = id,
            Description = description
        };
        return this;
    }

    public TackleGearProductBuilder WithProductGroup(string id, string description)
    {
        _productGroup = new IdDescription<string>
        {
            Id = id,
            Description = description
        };
        return this;
    }

    /// <summary>
    /// Each call generates a new GUID string, used as both the product Id and Product.Id. Category
    /// is passed as the stored instance, not a copy. A missing product group becomes an empty
    /// IdDescription.
    /// </summary>
    public TackleGearProduct Build(bool hasGenericCustomGearManufacturer = false)
    {
        var productId = GuidHelpers.ToStringID(Guid.NewGuid());
        return new TackleGearProduct
        {
            Id = productId,
            Category = _category,
            Manufacturer = BuildManufacturer(hasGenericCustomGearManufacturer),
            ProductGroup = _productGroup ?? new IdDescription<string>(),
            Product = new IdDescription<string>
            {
                Id = productId,
            },
        };
    }

    /// <summary>
    /// When the flag is set, it ignores any chosen manufacturer and returns one with no Id and the
    /// MyOwnCustomGear text. Otherwise it returns the chosen manufacturer or an empty one.
    /// </summary>
    private IdDescriptionWithPhoto<string> BuildManufacturer(bool isGenericCustomGearManufacturer)
    {
        if (isGenericCustomGearManufacturer)
        {
            return new IdDescriptionWithPhoto<string>
            {
                Description = Strings.MyOwnCustomGear,
            };
        }

        return _manufacturer ?? new IdDescriptionWithPhoto<string>();
    }

    public void ClearManufacturer()
    {
        _manufacturer = null;
    }

    public void ClearProductGroup()
    {
        _productGroup = null;
    }
}

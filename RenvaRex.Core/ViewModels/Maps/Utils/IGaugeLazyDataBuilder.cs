/*
 * Builds GaugeLazyLevels for an item identified by a string id.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IGaugeLazyDataBuilder
{
    GaugeLazyLevels BuildLevels(string id);
}

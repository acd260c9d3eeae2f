/*
 * Takes the available image sizes and load times for each size, as nullable ints, and exposes an
 * integer ImageUpperLimit.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Services.Imaging.MediaQuality;

public interface IImageNetworkConditionService
{
    int ImageUpperLimit { get; }

    void SetAvailableSizes(IEnumerable<int?> sizes);

    void AddTime(int? size, long miliseconds);
}

/*
 * Update hands the cache a list of page summaries, and Get reads a list back.
 */
using RenvaRex.Core.Models.FAPages;

namespace RenvaRex.Core.ViewModels.FAPages.Utils;

public interface IMyFAPagesCache
{
    void Update(IList<FAPageSummary> faPages);
    IList<FAPageSummary> Get();
}

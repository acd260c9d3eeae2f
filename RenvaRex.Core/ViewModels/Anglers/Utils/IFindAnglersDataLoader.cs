using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.ViewModels.Anglers.Utils
{
    /// <summary>
    /// Searches anglers on the service and among the device contacts.
    /// </summary>
    public interface IFindAnglersDataLoader
    {
        Task<(IEnumerable<AnglerSummaryModel> Angler, string PaginationToken)> SearchInRenvaRex(string searchTerm, string excludeMembersOf, string searchPaginationToken, int numberOfItems, CancellationToken cancellationToken);

        Task<IList<DeviceContact>> SearchInContacts(string searchTerm, CancellationToken cancellationToken);
    }
}

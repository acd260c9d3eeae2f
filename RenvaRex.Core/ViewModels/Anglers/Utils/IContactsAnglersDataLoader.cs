/*
 * Loads contacts who are on RenvaRex as angler summaries, and contacts from the device given an
 * email-or-phone blacklist.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.ViewModels.Anglers.Utils;

public interface IContactsAnglersDataLoader
{
    /// <summary>
    /// Takes a followed flag, an exclusion value and a cancellation token.
    /// </summary>
    Task<IList<ContactAnglerSummaryModel>> GetContactsInRenvaRex(
        bool includeFollowed,
        string excludeMembersOf,
        CancellationToken cancellationToken);

    Task<IEnumerable<DeviceContact>> GetDeviceContacts(IEnumerable<string> emailOrPhoneBlackListList);
}

/*
 * Fetches device contacts by type filter, optionally excluding listed emails or phones and
 * flattening the result.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services;

public interface IDeviceContactsService
{
    Task<IList<DeviceContact>> GetContacts(DeviceContactType filter, IEnumerable<string> emailOrPhoneBlackListList = null, bool flatten = false);
}

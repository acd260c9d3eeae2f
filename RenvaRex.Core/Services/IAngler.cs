/*
 * Describes an angler identified through IId, with settable first and last names and an IsSelf
 * flag.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services
{
    public interface IAngler : IId
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        bool IsSelf { get; set; }
    }
}

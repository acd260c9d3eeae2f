/*
 * Base contract for models that carry a settable string id.
 */
namespace RenvaRex.Core.Models
{
    public interface IId
    {
        string Id { get; set; }
    }
}

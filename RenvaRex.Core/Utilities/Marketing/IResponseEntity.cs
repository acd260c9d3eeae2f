/*
 * Marks a type that exposes a read-only ResponseId string.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IResponseEntity
    {
        string ResponseId { get; }
    }
}

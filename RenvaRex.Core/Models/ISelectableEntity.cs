/*
 * An id plus a selected flag; it declares its own Id instead of extending IId.
 */
namespace RenvaRex.Core.Models
{
    public interface ISelectableEntity
    {
        public string Id { get; set; }
        public bool IsSelected { get; set; }
    }
}

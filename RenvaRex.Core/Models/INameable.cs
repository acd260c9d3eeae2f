/*
 * Anything with a read-only name given as attributed text.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Models.Text;

    public interface INameable
    {
        AttributedText Name { get; }
    }
}

/*
 * Describes an identifiable entity, through IIdentifiableEntityType and IId, that also carries an
 * attributed-text Name.
 */
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.Locations;

public interface INamedEntity : IIdentifiableEntityType, IId
{
    AttributedText Name { get; }
}

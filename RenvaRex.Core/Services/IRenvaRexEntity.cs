/*
 * Gives an entity a string Id that can be read and written.
 */
namespace RenvaRex.Core.Services;

public interface IRenvaRexEntity
{
    string Id { get; set; }
}

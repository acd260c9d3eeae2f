/*
 * Describes a named search tag whose Selected flag callers can set.
 */
namespace RenvaRex.Core.Models.Search;

public interface ISearchTag
{
    string Name { get; }
    bool Selected { get; set; }
}

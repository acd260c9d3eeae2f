/*
 * Parameter shape that adds a Query string to the IParameter contract.
 */
namespace RenvaRex.Core.Services.Imaging.Giphy;

public interface ISearchParameter : IParameter
{
    string Query { get; }
}

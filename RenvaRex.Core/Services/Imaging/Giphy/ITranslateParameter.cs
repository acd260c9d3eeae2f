/*
 * Parameter shape that adds a Phrase string to the IParameter contract.
 */
namespace RenvaRex.Core.Services.Imaging.Giphy;

public interface ITranslateParameter : IParameter
{
    string Phrase { get; }
}

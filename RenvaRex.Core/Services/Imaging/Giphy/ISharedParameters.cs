/*
 * Parameter shape that adds a Rating and a Format string to IParameter.
 */
namespace RenvaRex.Core.Services.Imaging.Giphy;

public interface ISharedParameters : IParameter
{
    Rating Rating { get; }

    string Format { get; }
}

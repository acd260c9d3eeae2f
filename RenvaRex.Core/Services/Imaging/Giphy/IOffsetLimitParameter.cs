/*
 * Parameter shape that adds integer Offset and Limit values to IParameter.
 */
namespace RenvaRex.Core.Services.Imaging.Giphy;

public interface IOffsetLimitParameter : IParameter
{
    int Offset { get; }

    int Limit { get; }
}

/*
 * Holds two optional float ratios, SizeRatio and AspectRatio, for media text.
 */
namespace RenvaRex.Core.Models.Text;

public interface IMediaText
{
    float? SizeRatio { get; }
    float? AspectRatio { get; }
}

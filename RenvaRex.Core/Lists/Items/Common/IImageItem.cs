/*
 * Defines an item that exposes an optional photo as Media.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Lists.Items.Common;
public interface IImageItem
{
	Media? Photo { get; }
}

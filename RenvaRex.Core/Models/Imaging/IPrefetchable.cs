/*
 * Lets a type hand out the Media items it holds as an enumerable sequence.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.Imaging;

public interface IPrefetchable
{
    IEnumerable<Media> GetMedias();
}

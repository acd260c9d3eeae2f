/*
 * Holds settable tackle gear data: a string id, an attributed-text name and a photo Media.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.TackleGear;

public interface ITackleGear
{
    string Id { get; set; }
    AttributedText Name { get; set; }
    Media PhotoMedia { get; set; }
}

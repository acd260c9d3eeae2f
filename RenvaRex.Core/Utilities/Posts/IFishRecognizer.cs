/*
 * Asks for the fish species in a photo and sends disagreement feedback on a recognition, both
 * asynchronous and cancellable.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Fishial;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Posts;

public interface IFishRecognizer
{
    Task<FishSpeciesRecognitionResult> GetFishSpeciesInPhoto(Media photo, CancellationToken cancellationToken);
    /// <summary>
    /// The disputed result is named by feedback id and polygon id, with the scientific name.
    /// </summary>
    Task FishRecognitionDisagreeFeedback(string feedbackId, string scientificName, string polygonId, CancellationToken cancellationToken);
}

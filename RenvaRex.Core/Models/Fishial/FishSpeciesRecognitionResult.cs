namespace RenvaRex.Core.Models.Fishial
{
    using System.Collections.Generic;

    /// <summary>
    /// What the recognition service found in a photo: one result per detected fish, each with its
    /// candidate species.
    /// </summary>
    public class FishSpeciesRecognitionResult
    {
        public IList<Detection> Results { get; set; }

        /// <summary>
        /// One fish found in the photo.
        /// </summary>
        public class Detection
        {
            public IList<FishSpeciesRecognized> Species { get; set; }
        }
    }
}

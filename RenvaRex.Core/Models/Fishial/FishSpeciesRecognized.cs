namespace RenvaRex.Core.Models.Fishial
{
    /// <summary>
    /// A candidate species for a detected fish, with the recognizer's confidence (0 to 1) and the
    /// app's own species it maps to.
    /// </summary>
    public class FishSpeciesRecognized
    {
        public double Accuracy { get; set; }

        public SpeciesData RenvarexData { get; set; }

        /// <summary>
        /// The app's species record for the candidate.
        /// </summary>
        public class SpeciesData
        {
            public string Id { get; set; }
        }
    }
}

namespace RenvaRex.Core.Models.Imaging
{
    using System;

    /// <summary>
    /// What media a picker accepts. Media select options build on these.
    /// </summary>
    public class MediaValidationOptions
    {
        public bool AllowImages { get; set; } = true;

        public bool AllowVideos { get; set; } = true;

        /// <summary>
        /// Longest video accepted; null or zero means the membership limit applies.
        /// </summary>
        public TimeSpan? MaxDuration { get; set; }
    }
}

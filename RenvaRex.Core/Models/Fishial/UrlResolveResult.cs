namespace RenvaRex.Core.Models.Fishial
{
    /// <summary>
    /// Answer to an upload request: where to send the file and the id that names it afterwards.
    /// </summary>
    public class UrlResolveResult
    {
        public string SignedId { get; set; }

        public DirectUploadInfo DirectUpload { get; set; }

        /// <summary>
        /// The address the file bytes are sent to.
        /// </summary>
        public class DirectUploadInfo
        {
            public string Url { get; set; }
        }
    }
}

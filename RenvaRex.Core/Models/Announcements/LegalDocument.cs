namespace RenvaRex.Core.Models.Announcements
{
    /// <summary>
    /// A legal document version the user has not accepted yet; acceptance is sent by type and
    /// version.
    /// </summary>
    public class LegalDocument
    {
        public string Type { get; set; }

        public string Version { get; set; }
    }
}

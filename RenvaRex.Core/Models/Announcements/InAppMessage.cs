namespace RenvaRex.Core.Models.Announcements
{
    /// <summary>
    /// A message waiting to be shown inside the app; its id is reported back once seen.
    /// </summary>
    public class InAppMessage
    {
        public string Id { get; set; }
    }
}

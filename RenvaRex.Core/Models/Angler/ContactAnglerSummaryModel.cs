namespace RenvaRex.Core.Models.Angler
{
    /// <summary>
    /// An angler found from the device contacts, with the e-mails and phone numbers that matched.
    /// </summary>
    public class ContactAnglerSummaryModel : AnglerSummaryModel
    {
        public IList<string> MatchingContacts { get; set; }
    }
}

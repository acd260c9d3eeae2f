namespace RenvaRex.Core.Models
{
    /// <summary>
    /// A contact from the device address book. SharedId keeps the address book id when one contact
    /// is split into an entry per e-mail or phone.
    /// </summary>
    public class DeviceContact
    {
        public string Id { get; set; }
        public string SharedId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Organization { get; set; }
        public string SortField { get; set; }
        public List<string> Emails { get; set; } = new List<string>();
        public List<PhoneNumber> Phones { get; set; } = new List<PhoneNumber>();

        /// <summary>
        /// First and last name; a contact without a name shows its organization. Never null.
        /// </summary>
        public string FullName
        {
            get
            {
                var name = $"{FirstName} {LastName}".Trim();
                return name.Length > 0 ? name : Organization ?? string.Empty;
            }
        }
    }
}

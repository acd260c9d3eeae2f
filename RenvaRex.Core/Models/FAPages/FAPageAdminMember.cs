namespace RenvaRex.Core.Models.FAPages
{
    /// <summary>
    /// An admin or the owner of a business page.
    /// </summary>
    public class FAPageAdminMember
    {
        public string Id { get; set; }
        public string FullName { get; set; }
    }
}

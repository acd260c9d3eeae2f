namespace RenvaRex.Core.Models.Angler
{
    /// <summary>
    /// The membership badges of an angler: VIP, complimentary VIP (with the date that access ends)
    /// and ambassador with its level.
    /// </summary>
    public class MembershipLevels
    {
        public bool IsVIP { get; set; }
        public bool IsComplimentaryVip { get; set; }
        public long? VipFlagExpirationDate { get; set; }
        public bool IsAmbassador { get; set; }
        public AmbassadorLevel? AmbassadorLevel { get; set; }
    }
}

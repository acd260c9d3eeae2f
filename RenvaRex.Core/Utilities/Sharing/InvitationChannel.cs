/*
 * Channels through which invitations are sent, each with an explicit integer value.
 */
namespace RenvaRex.Core.Utilities.Sharing;

public enum InvitationChannel
{
    Unknown = 0,
    Copy = 1,
    FacebookMessenger = 2,
    WhatsApp = 3,
    Facebook = 4,
    Email = 5,
    DirectSMS = 6,
    Twitter = 7,
    Instagram = 8,
    ContactsSMS = 9,
    ContactsEmail = 10,
    RosterSMS = 12,
    RosterEmail = 13,
    /// <summary>
    /// Other holds 11 though listed last, after members numbered 12 and 13.
    /// </summary>
    Other = 11
}

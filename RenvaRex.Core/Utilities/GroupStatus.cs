/*
 * Internal group invitation states valued 0 to 3.
 */
namespace RenvaRex.Core.Utilities
{
	enum GroupStatus
	{
		InvitationSent = 0,
		InvitationAccpeted = 1,
		InvitationRejected = 2,
		UserUnjoin = 3
	}
}

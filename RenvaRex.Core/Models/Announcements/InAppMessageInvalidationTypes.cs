/*
 * Defines long-based bit flags with one bit per member, so conditions combine with bitwise OR.
 * Members come in pairs of a condition and its negation; for example, IsVip | AutoRenewOn gives
 * 0x11.
 */
using System;

namespace RenvaRex.Core.Models.Announcements
{
	[Flags]
	public enum InAppMessageInvalidationTypes : long
	{
		IsVip = 0x0000000000000001,
		IsNotVip = 0x0000000000000002,
		IsAnyAmbassador = 0x0000000000000004,
		IsNotAnyAmbassador = 0x0000000000000008,
		AutoRenewOn = 0x0000000000000010,
		AutoRenewOff = 0x0000000000000020,
		IsAmbassadorEvangelist = 0x0000000000000040,
		IsNotAmbassadorEvangelist = 0x0000000000000080,
		IsAmbassadorContributor = 0x0000000000000100,
		IsNotAmbassadorContributor = 0x0000000000000200,
		IsAmbassadorProStaff = 0x0000000000000400,
		IsNotAmbassadorProStaff = 0x0000000000000800
	}
}

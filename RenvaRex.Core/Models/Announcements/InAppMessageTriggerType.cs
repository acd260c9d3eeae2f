/*
 * Numbers the in-app message trigger kinds, with None as zero.
 */
namespace RenvaRex.Core.Models.Announcements
{
	public enum InAppMessageTriggerType
	{
		None = 0, 
		Event = 1,
		Custom = 2
	}
}

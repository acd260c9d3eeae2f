/*
 * Sound Off is 0 and On is 1, each with a Description attribute.
 */
using System.ComponentModel;

namespace RenvaRex.Core.Utilities;

public enum VideoSound
{
	[Description("Off")]
	Off = 0,

	[Description("On")]
	On = 1
}

/*
 * Trace detail levels, from None at 0 to Diagnostic at 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum TraceLevel
	{
		None = 0,
		Normal = 1,
		Diagnostic = 2
	}
}

/*
 * Preference groups: Other 0, Privacy 1 and Exact_Location 2.
 */
namespace RenvaRex.Core.Utilities;

public enum PreferencesType
{
	Other = 0,

	Privacy = 1,

	Exact_Location = 2
}

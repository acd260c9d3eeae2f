/*
 * Error codes valued 0 to 8; unknown_error is 0, so default(Errors) yields it.
 */
namespace RenvaRex.Core.Utilities
{
	public enum Errors
	{
		unknown_error = 0,
		invalid_grant = 1,
		invalid_provider = 2,
		email_exists = 3,
		suspended = 4,
		orphan_token = 5,
		empty_response_from_server = 6,
		temporarily_suspended = 7,
		deleted = 8
	}
}

/*
 * Gives feedback answers numbered from 1: No is 1, Maybe is 2 and Yes is 3.
 */
namespace RenvaRex.Core.Services;

public enum FeedbackOption
{
	No = 1,
	Maybe,
	Yes
}

/*
 * Creates a rate limiter for a given TimeSpan interval.
 */
using System;

namespace RenvaRex.Core.Utilities
{
	public interface IRateLimiterFactory
	{
		IRateLimiter Create(TimeSpan interval);
	}
}

using System;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Creates rate limiters on the app clock.
	/// </summary>
	public class RateLimiterFactory : IRateLimiterFactory
	{
		private readonly ITDateTime _tDateTime;

		public RateLimiterFactory(ITDateTime tDateTime)
		{
			_tDateTime = tDateTime;
		}

		public IRateLimiter Create(TimeSpan interval) => new RateLimiter(interval, _tDateTime);
	}
}

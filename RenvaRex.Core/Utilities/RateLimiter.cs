using System;
using System.Threading.Tasks;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Lets an action run at most once per interval: a call within the interval after the last
	/// run is dropped. The interval counts from the start of the last run.
	/// </summary>
	public class RateLimiter : IRateLimiter
	{
		private readonly TimeSpan _interval;
		private readonly ITDateTime _tDateTime;
		private readonly object _lock = new object();
		private DateTime? _lastRunUtc;

		public RateLimiter(TimeSpan interval, ITDateTime tDateTime)
		{
			_interval = interval;
			_tDateTime = tDateTime;
		}

		public bool Run(Action action)
		{
			if (!TryEnter())
				return false;

			action();
			return true;
		}

		public async Task<bool> RunAsync(Func<Task> action)
		{
			if (!TryEnter())
				return false;

			await action();
			return true;
		}

		private bool TryEnter()
		{
			lock (_lock)
			{
				var now = _tDateTime.UtcNow;
				if (_lastRunUtc.HasValue && now - _lastRunUtc.Value < _interval)
					return false;

				_lastRunUtc = now;
				return true;
			}
		}
	}
}

/*
 * Runs a sync or an async action, returning a bool for each.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities
{
	public interface IRateLimiter
	{
		bool Run(Action action);

		Task<bool> RunAsync(Func<Task> action);
	}
}

/*
 * A disposable whose Extend method returns another IExtendDisposable.
 */
using System;

namespace RenvaRex.Core.Utilities
{
	public interface IExtendDisposable : IDisposable
	{
		IExtendDisposable Extend();
	}
}

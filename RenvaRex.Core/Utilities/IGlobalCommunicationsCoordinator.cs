/*
 * Has Initialize, and runs either a GlobalCommunication or a bool-returning async function whose
 * defaults honor one communication per session and do not encapsulate exceptions.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities
{
	public interface IGlobalCommunicationsCoordinator
	{
		void Initialize();

		Task ExecuteGlobalCommunication(Func<Task<bool>> func, bool shouldHonorOneCommunicationPerSession = true, bool shouldEncapsulateExceptions = false, string name = "");

		Task ExecuteGlobalCommunication(GlobalCommunication globalCommunication);
	}
}

using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Infraestructure
{
	/// <summary>
	/// Resolves a reference-type service directly, or as a task on the main thread.
	/// </summary>
	public interface IServiceLocator
	{
        T Resolve<T>() where T : class;
        Task<T> ResolveOnMainThread<T>() where T : class;
    }
}

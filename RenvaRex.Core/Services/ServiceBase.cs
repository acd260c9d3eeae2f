/*
 * Base for services: the protected constructor stores a logger and configuration, which only this
 * class can reassign.
 */
namespace RenvaRex.Core.Services
{
	public class ServiceBase
	{
		#region PROP
		
		protected ILog Log { get; private set; }
		protected IConfiguration Configuration { get; private set; }
		#endregion
		
		#region CTO
		
		protected ServiceBase (ILog log, IConfiguration configuration)
		{
			Log = log;
			Configuration = configuration;
		}
		#endregion
	}
}

/*
 * Abstract base for network status that hands the actual checks to subclasses. Each read of
 * IsInternetConnected or ConnectionType calls the subclass's Impl method again and stores the
 * result in the matching field. OnNetworkChangeReceive raises ConnectivityChanged with the freshly
 * queried connected state. ValidateConnected shows a long low-priority alert when the device is
 * offline.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services;

public abstract class NetworkingBase : INetworking
{
	protected bool _isInternetConnected;
        
	protected ConnectionType? _connectionType;

	protected IConnectionTypeTranslator _connectiontypeTranslator;
	
	public IUserInteraction _userInteraction;
        
	public NetworkingBase(
		IConnectionTypeTranslator connectiontypeTranslator,
		IUserInteraction userInteraction)
	{
		this._connectiontypeTranslator = connectiontypeTranslator;
		this._userInteraction = userInteraction;
	}

	public bool IsInternetConnected
	{
		get
		{
			_isInternetConnected = IsInternetConnectedImpl();

			return _isInternetConnected;
		}
	}

	protected abstract bool IsInternetConnectedImpl();
        
	public ConnectionType ConnectionType
	{
		get
		{
			// GetConnectionTypeTypeImpl returns a non-nullable value, so the nullable field always
			// has a value when .Value is read below.
			_connectionType = GetConnectionTypeTypeImpl();

			return _connectionType.Value;
		}
	}
        
	protected abstract ConnectionType GetConnectionTypeTypeImpl();
        
	public event EventHandler<bool>? ConnectivityChanged;
        
	protected void OnConnectivityChanged()
	{
		ConnectivityChanged?.Invoke(this, IsInternetConnected);
	}

	/// <summary>
	/// The connectionType argument is not used; subscribers receive the current result of
	/// IsInternetConnected instead.
	/// </summary>
	public void OnNetworkChangeReceive(ConnectionType connectionType)
	{
		OnConnectivityChanged();
	}

	public bool ValidateConnected()
	{
		if (!IsInternetConnected)
		{
			_userInteraction.LowPriorityAlert(Strings.Common_NoNetwork, AlertLength.Long);
			return false;       
		}

		return true;
	}
}

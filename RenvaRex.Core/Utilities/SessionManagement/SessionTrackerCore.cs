using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Services;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities.SessionManagement;

/// <summary>
/// The platform-independent session logic. A session starts on the first use of the app and on
/// the first use after the previous one expired (SessionExpiration seconds without activity); any
/// other use extends it. The current session is kept in storage, so numbering goes on across app
/// starts. Each new session runs the created handlers in increasing priority. Platforms hook the
/// app lifecycle in Initialize and call StartOrExtend and Extend from it.
/// </summary>
public abstract class SessionTrackerCore : ISessionTracker, IDisposable
{
    /// <summary>
    /// Thirty minutes without activity end a session.
    /// </summary>
    public const int DefaultSessionExpiration = 30 * 60;

    private const string StorageKey = "SessionTracker.CurrentSession";

    protected readonly IPreferences _preferences;
    protected readonly IStorage _storage;
    protected readonly ITDateTime _tDateTime;
    protected readonly IJsonService _jsonService;
    protected readonly ILog _log;

    private readonly object _lock = new object();
    private readonly List<SessionCreatedHandler> _sessionCreatedHandlers = new List<SessionCreatedHandler>();
    private Session _currentSession;
    private bool _hasStateChangedSinceLoad;

    protected SessionTrackerCore(IPreferences preferences, IStorage storage, ITDateTime tDateTime, IJsonService jsonService, ILog log)
    {
        _preferences = preferences;
        _storage = storage;
        _tDateTime = tDateTime;
        _jsonService = jsonService;
        _log = log;

        _ = LoadStoredSessionAsync();
    }

    public int SessionCount
    {
        get
        {
            lock (_lock)
                return _currentSession?.Number ?? 0;
        }
    }

    /// <summary>
    /// When true every start and extension is logged.
    /// </summary>
    public bool IsDebug { get; set; }

    public int SessionExpiration { get; set; } = DefaultSessionExpiration;

    public IEnumerable<SessionCreatedHandler> SessionCreatedHandlers
    {
        get
        {
            lock (_lock)
                return _sessionCreatedHandlers.OrderBy(h => h.Priority).ToList();
        }
    }

    public void AddSessionCreatedHandler(Action<Session> handler, int priority)
    {
        lock (_lock)
            _sessionCreatedHandlers.Add(new SessionCreatedHandler(handler, priority));
    }

    public void RemoveSessionCreatedHandler(Action<Session> handler)
    {
        lock (_lock)
            _sessionCreatedHandlers.RemoveAll(h => h.Handler == handler);
    }

    public void StartOrExtend()
    {
        Session newSession = null;
        lock (_lock)
        {
            var now = _tDateTime.UtcNow;
            if (_currentSession != null && !IsExpired(_currentSession, now))
            {
                _currentSession.LastActivityUtc = now;
            }
            else
            {
                newSession = new Session
                {
                    Number = (_currentSession?.Number ?? 0) + 1,
                    StartedAtUtc = now,
                    LastActivityUtc = now
                };
                _currentSession = newSession;
            }

            _hasStateChangedSinceLoad = true;
        }

        if (newSession == null)
        {
            Trace("Session extended");
            Store();
            return;
        }

        Trace($"Session {newSession.Number} started");
        // A new session may show its own communications again.
        _preferences.HasShownAnyGlobalCommunicationInThisSession = false;
        Store();
        RunSessionCreatedHandlers(newSession);
    }

    public void Extend()
    {
        lock (_lock)
        {
            // Nothing to extend before the first session; StartOrExtend starts it.
            if (_currentSession == null)
                return;

            _currentSession.LastActivityUtc = _tDateTime.UtcNow;
            _hasStateChangedSinceLoad = true;
        }

        Trace("Session extended");
        Store();
    }

    public abstract void Initialize();

    public virtual void Dispose()
    {
    }

    public void SaveStateToBundle(IMvxBundle bundle)
    {
        lock (_lock)
        {
            if (_currentSession != null)
                bundle.Data[StorageKey] = _jsonService.SerializeObject(_currentSession);
        }
    }

    public void ReloadFromBundle(IMvxBundle bundle)
    {
        if (bundle?.Data == null || !bundle.Data.TryGetValue(StorageKey, out var json) || string.IsNullOrEmpty(json))
            return;

        var session = _jsonService.DeserializeObject<Session>(json);
        lock (_lock)
        {
            // A bundle from an older moment never replaces a newer session.
            if (session != null && (_currentSession == null || session.Number >= _currentSession.Number))
            {
                _currentSession = session;
                _hasStateChangedSinceLoad = true;
            }
        }
    }

    public void Clear()
    {
        lock (_lock)
        {
            _currentSession = null;
            _hasStateChangedSinceLoad = true;
        }

        Store();
    }

    private bool IsExpired(Session session, DateTime now) =>
        (now - session.LastActivityUtc).TotalSeconds >= SessionExpiration;

    private void RunSessionCreatedHandlers(Session session)
    {
        foreach (var handler in SessionCreatedHandlers)
        {
            // One failing handler does not keep the others from running.
            try
            {
                handler.Handler(session);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
        }
    }

    private async Task LoadStoredSessionAsync()
    {
        try
        {
            var session = await _storage.GetObjectAsync<Session>(StorageKey).ConfigureAwait(false);
            lock (_lock)
            {
                // Use made before the stored session arrived is kept; it only continues the
                // numbering.
                if (!_hasStateChangedSinceLoad)
                    _currentSession = session;
                else if (session != null && _currentSession != null && _currentSession.Number <= session.Number)
                    _currentSession.Number = session.Number + 1;
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }
    }

    private void Store()
    {
        Session copy;
        lock (_lock)
        {
            copy = _currentSession == null
                ? null
                : new Session { Number = _currentSession.Number, StartedAtUtc = _currentSession.StartedAtUtc, LastActivityUtc = _currentSession.LastActivityUtc };
        }

        _storage.InsertObjectAsync(StorageKey, copy).ContinueWith(t => _log.Exception(t.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
    }

    private void Trace(string message)
    {
        if (IsDebug)
            _log.Debug($"SessionTracker: {message}");
    }
}

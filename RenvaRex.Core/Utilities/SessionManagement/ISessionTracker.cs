/*
 * Tracks app sessions: counts them, starts or extends the current one, keeps handlers to notify
 * when a session is created, and saves or reloads its state through an MvvmCross bundle.
 * Expiration and a debug flag are settable.
 */
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities.SessionManagement;

public interface ISessionTracker
{
    int SessionCount { get; }
    bool IsDebug { get; set; }
    int SessionExpiration { get; set; }
    IEnumerable<SessionCreatedHandler> SessionCreatedHandlers { get; }
    /// <summary>
    /// Handlers are added with a priority, but removal takes only the handler delegate.
    /// </summary>
    void AddSessionCreatedHandler(Action<Session> handler, int priority);
    void RemoveSessionCreatedHandler(Action<Session> handler);
    void StartOrExtend();
    void Extend();
    void Initialize();
    void SaveStateToBundle(IMvxBundle bundle);
    void ReloadFromBundle(IMvxBundle bundle);
    void Clear();
}

/*
 * Event handler delegate that returns a Task, so the raiser can await each handler; the args must
 * derive from EventArgs.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

public delegate Task AsyncEventHandler<TEventArgs>(object sender, TEventArgs e) where TEventArgs : EventArgs;

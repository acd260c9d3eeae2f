/*
 * Exposes an MvvmCross async command used to reload.
 */
using MvvmCross.Commands;

namespace RenvaRex.Core.Utilities.ViewModels;

public interface IReloadEnabled
{
    IMvxAsyncCommand ReloadCommand { get; }
}

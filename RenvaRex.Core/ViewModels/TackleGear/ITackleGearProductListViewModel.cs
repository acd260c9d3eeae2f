/*
 * Minimal view model contract that exposes a CancellationTokenSource and an async exception
 * handler.
 */
using MvvmCross.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear;

public interface ITackleGearProductListViewModel
{
    CancellationTokenSource CancellationTokenSource { get; }

    Task HandleException(Exception ex);
}

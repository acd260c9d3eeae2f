/*
 * Produces pages of items of a requested size and exposes Ended. It is disposable.
 */
using System;
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IEnumerablePaginator<T> : IDisposable
    {
        bool Ended { get; }
        IEnumerable<T> ProducePage(int pageSize);
    }
}

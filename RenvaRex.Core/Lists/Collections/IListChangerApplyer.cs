/*
 * Final step of a fluent change chain, which applies the changes asynchronously and can be
 * cancelled.
 */
namespace RenvaRex.Core.Lists.Collections
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface IListChangerApplyer<T>
    {
        public Task ApplyAsync(CancellationToken cancellationToken = default);
    }
}

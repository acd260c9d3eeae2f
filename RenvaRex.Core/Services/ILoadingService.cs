using System.Threading;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// The blocking loading indicator, implemented by the platform.
    /// </summary>
    public interface ILoadingService
    {
        /// <summary>
        /// Shows the indicator after timeout milliseconds, unless HideLoading comes first or the
        /// token source is cancelled.
        /// </summary>
        void ShowLoading(string message = null, int timeout = 1000, CancellationTokenSource cancellationTokenSource = null);

        void HideLoading();
    }
}

namespace RenvaRex.Core.Services.Timers;

/// <summary>
/// Settings of a throttled search for IThrottleService: the timings in milliseconds and the
/// callbacks of each step. Built with <see cref="Builder{T}"/>, which types the callbacks on the
/// search arguments.
/// </summary>
public class ThrottleConfiguration
{
    /// <summary>
    /// How long a continuous search waits after the last request before it runs.
    /// </summary>
    public int Timeout { get; private set; }

    /// <summary>
    /// Tick of the throttle timer.
    /// </summary>
    public int Interval { get; private set; }

    /// <summary>
    /// Wait used instead of Timeout for a request that ShouldSkip reports as skippable.
    /// </summary>
    public int SkipTimeout { get; private set; }

    public Func<CancellationToken, object, bool, Task> OnPrepare { get; private set; }

    public Func<Exception, Task> OnError { get; private set; }

    /// <summary>
    /// Runs the search; the bool says whether it is a continuous (throttled) search.
    /// </summary>
    public Func<CancellationToken, bool, Task<bool>> OnExecute { get; private set; }

    public Func<CancellationToken, object, Task> OnSuccess { get; private set; }

    public Func<object, bool> ShouldSkip { get; private set; }

    public class Builder<T>
    {
        private readonly ThrottleConfiguration _configuration = new();

        public Builder<T> SetTimeout(int timeout)
        {
            _configuration.Timeout = timeout;
            return this;
        }

        public Builder<T> SetInterval(int interval)
        {
            _configuration.Interval = interval;
            return this;
        }

        public Builder<T> SetSkipTimeout(int skipTimeout)
        {
            _configuration.SkipTimeout = skipTimeout;
            return this;
        }

        public Builder<T> SetOnPrepare(Func<CancellationToken, T, bool, Task> onPrepare)
        {
            _configuration.OnPrepare = (c, args, useThrottle) => onPrepare(c, (T)args, useThrottle);
            return this;
        }

        public Builder<T> SetOnError(Func<Exception, Task> onError)
        {
            _configuration.OnError = onError;
            return this;
        }

        public Builder<T> SetOnExecute(Func<CancellationToken, bool, Task<bool>> onExecute)
        {
            _configuration.OnExecute = onExecute;
            return this;
        }

        public Builder<T> SetOnSuccess(Func<CancellationToken, T, Task> onSuccess)
        {
            _configuration.OnSuccess = (c, args) => onSuccess(c, (T)args);
            return this;
        }

        public Builder<T> SetShouldSkip(Func<T, bool> shouldSkip)
        {
            _configuration.ShouldSkip = args => shouldSkip((T)args);
            return this;
        }

        public ThrottleConfiguration Build() => _configuration;
    }
}

/*
 * Drives the rate limiter and the debouncer with real waits and checks which calls run or are
 * cancelled. The margins are 50 ms and 20 ms, so a machine that stalls for longer than that can
 * upset the timings.
 */
using System.Diagnostics;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Services.Timers.Debouncer;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Tests.Core;

/// <summary>
/// The rate limiter (Utilities/RateLimiter) and the search debouncer (Services/Timers), with short
/// real delays.
/// </summary>
public class RateLimiterDebouncerTests
{
    [Fact]
    public async Task Rate_limiter_drops_calls_within_the_interval_after_a_run()
    {
        // The interval is 200 ms; the 250 ms wait below leaves 50 ms of slack.
        var limiter = new RateLimiterFactory(new SystemClock()).Create(TimeSpan.FromMilliseconds(200));
        var runs = 0;

        Assert.True(limiter.Run(() => runs++));
        // The second call comes within the interval, so it is dropped: it returns false and its
        // action does not run.
        Assert.False(limiter.Run(() => runs++));
        await Task.Delay(250);
        Assert.True(await limiter.RunAsync(() => { runs++; return Task.CompletedTask; }));

        // Only the first call and the call after the wait ran.
        Assert.Equal(2, runs);
    }

    [Fact]
    public async Task Burst_of_delayed_searches_runs_only_the_last_after_the_debounce_wait()
    {
        var debouncer = new TurnExecutorFactory().NewSimpleDebouncer();
        var clock = Stopwatch.StartNew();

        // Three requests are made 50 ms apart. The first two are not awaited, so they stay pending
        // while later ones arrive.
        var first = debouncer.RequestBuilder().RunAsync(CancellationToken.None);
        await Task.Delay(50);
        var second = debouncer.RequestBuilder().RunAsync(CancellationToken.None);
        await Task.Delay(50);
        var lastAskedAt = clock.Elapsed;
        // The using disposes the winning turn when the test ends.
        using var last = await debouncer.RequestBuilder().RunAsync(CancellationToken.None);

        // Superseded requests are expected to complete with a cancelled token rather than hang.
        Assert.True((await first).CancellationToken.IsCancellationRequested);
        Assert.True((await second).CancellationToken.IsCancellationRequested);
        Assert.False(last.CancellationToken.IsCancellationRequested);
        // The last turn is expected to wait about the full DebounceDelay after it was requested.
        // The 20 ms allows for timer granularity.
        Assert.True(clock.Elapsed - lastAskedAt >= TurnExecutorWithDebouncer<SimpleState>.DebounceDelay - TimeSpan.FromMilliseconds(20));
        Assert.True(debouncer.IsInitialized);
    }

    [Fact]
    public async Task New_search_cancels_the_running_one_and_waits_for_its_turn_with_a_fresh_state()
    {
        var debouncer = new TurnExecutorFactory().NewSimpleDebouncer();
        // ExecutionTime.Now is expected to skip the debounce wait, so this await returns a live
        // turn.
        var running = await debouncer.RequestBuilder().SetExecutionTime(ExecutionTime.Now).RunAsync(CancellationToken.None);
        // Marks the turn as running. A newer request must then cancel this turn and wait for it
        // instead of taking over at once.
        running.State.ExecutionStarted = true;

        var next = debouncer.RequestBuilder().SetExecutionTime(ExecutionTime.Now).RunAsync(CancellationToken.None);
        await Task.Delay(50);

        Assert.True(running.CancellationToken.IsCancellationRequested);
        // The new request is still waiting while the cancelled turn has not been released.
        Assert.False(next.IsCompleted);
        // Disposing the old turn releases it, and only then can next complete.
        running.Dispose();
        using var turn = await next;
        Assert.False(turn.CancellationToken.IsCancellationRequested);
        // The new turn gets fresh state and does not carry over the old turn's ExecutionStarted.
        Assert.False(turn.State.ExecutionStarted);
    }

    /// <summary>The device clock.</summary>
    private sealed class SystemClock : ITDateTime
    {
        /// <summary>
        /// Real device time, so the limiter sees the test's actual delays.
        /// </summary>
        public DateTime UtcNow => DateTime.UtcNow;
        public DateTime Now => DateTime.Now;
    }
}

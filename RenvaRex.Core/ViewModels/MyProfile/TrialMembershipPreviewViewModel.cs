/*
 * Shows how much trial membership time remains, as day, hour and minute properties taken from the
 * membership service's VIP subscription. Initialize first awaits base and benefits-component
 * setup, computes the countdown once, then starts an interval timer that recomputes it every 20
 * seconds. A missing trial, a missing or unconvertible renewal date, or an elapsed date all zero
 * the values and mark the trial expired. The timer is stopped and disposed only when the view is
 * finishing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.MyProfile.Components;
using ITimer = RenvaRex.Core.Services.Timers.ITimer;

namespace RenvaRex.Core.ViewModels.MyProfile;

public class TrialMembershipPreviewViewModel : BaseViewModel
{
    private readonly ITimerFactory _timerFactory;
    /// <summary>
    /// Created by StartTimer and nulled by StopTimer, so it is null before Initialize and after a
    /// finishing destroy.
    /// </summary>
    private ITimer _timer;
    private int _timeLeftDays;
    private int _timeLeftHours;
    private int _timeLeftMinutes;
    private bool _isTrialExpired;

    public IMyMembershipBenefitsViewModelComponent BenefitsComponent { get; }
    
    public int TimeLeftDays
    {
        get => _timeLeftDays;
        set => SetProperty(ref _timeLeftDays, value);
    }
    
    public int TimeLeftHours
    {
        get => _timeLeftHours;
        set => SetProperty(ref _timeLeftHours, value);
    }
    
    public int TimeLeftMinutes
    {
        get => _timeLeftMinutes;
        set => SetProperty(ref _timeLeftMinutes, value);
    }
    
    public bool IsTrialExpired
    {
        get => _isTrialExpired;
        set => SetProperty(ref _isTrialExpired, value);
    }

    public TrialMembershipPreviewViewModel(
        ICoreServices coreServices,
        IMyMembershipBenefitsViewModelComponent benefitsComponent,
        ITimerFactory timerFactory)
        : base(coreServices)
    {
        BenefitsComponent = benefitsComponent;
        _timerFactory = timerFactory;
        BenefitsComponent.VipFeaturesTitle = "Explore";
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        await BenefitsComponent.InitializeAsync(AliveToken);
        
        // Calculate time left
        UpdateTimeLeft();
        
        // Start timer to update every 20 seconds
        StartTimer();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        
        // A non-finishing destroy leaves the timer running.
        if (viewFinishing)
        {
            StopTimer();
        }
    }

    private void StartTimer()
    {
        _timer = _timerFactory.Create(
            TimeSpan.FromSeconds(20),
            TimerModes.Interval,
            startIMediately: true);

        // Each tick recomputes from the current UTC clock instead of counting down, so late ticks
        // cause no drift.
        _timer.ElapsedAction = async (CancellationToken token) =>
        {
            UpdateTimeLeft();
            await Task.CompletedTask;
        };
    }

    private void StopTimer()
    {
        _timer?.Stop();
        _timer?.Dispose();
        _timer = null;
    }

    private void UpdateTimeLeft()
    {
        var subscription = MembershipService.VipSubscription;
        
        // The != true test also covers a null subscription, because null?.InTrialPeriod yields
        // null.
        if (subscription?.InTrialPeriod != true || !subscription.RenewalDate.HasValue)
        {
            // Not in trial or no renewal date
            SetExpiredState();
            return;
        }

        var renewalDate = subscription.RenewalDate.Value.ToDateTime();
        if (!renewalDate.HasValue)
        {
            SetExpiredState();
            return;
        }

        var now = DateTime.UtcNow;
        var timeLeft = renewalDate.Value - now;

        if (timeLeft.TotalSeconds <= 0)
        {
            SetExpiredState();
            return;
        }

        // These are components, not totals: 2 days 5 h 30 min 40 s left gives 2, 5, 30. Seconds
        // are dropped, so under a minute left shows 0, 0, 0 with IsTrialExpired still false.
        TimeLeftDays = timeLeft.Days;
        TimeLeftHours = timeLeft.Hours;
        TimeLeftMinutes = timeLeft.Minutes;
        IsTrialExpired = false;
    }

    private void SetExpiredState()
    {
        TimeLeftDays = 0;
        TimeLeftHours = 0;
        TimeLeftMinutes = 0;
        IsTrialExpired = true;
    }
}

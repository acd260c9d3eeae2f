/*
 * Starts the program with RunningApp and asks MvvmCross's IoC container for every core service
 * interface and screen view model found by reflection over the core assembly. Each failure message
 * is collected rather than thrown, so one run reports every missing registration.
 */
using MvvmCross;
using MvvmCross.ViewModels;

namespace RenvaRex.Tests.Jobs;

/// <summary>What the program's start registers: every service and every screen can be made from it.</summary>
public class WiringTests
{
    [Fact]
    public void Every_core_service_resolves_from_the_programs_start()
    {
        using var app = RunningApp.Start();
        // Services take their parts through the constructor; models and values have none.
        var failures = typeof(RenvaRex.Core.App).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.Namespace?.StartsWith("RenvaRex.Core.Services") == true
                        && t.GetConstructors().Any(c => c.GetParameters().Length > 0 && c.GetParameters().All(p => p.ParameterType.IsInterface)))
            .SelectMany(t => t.GetInterfaces().Where(i => i.Namespace?.StartsWith("RenvaRex.Core") == true && !i.IsGenericType))
            .Distinct()
            .Select(i => { try { Mvx.IoCProvider.Resolve(i); return null; } catch (Exception ex) { return $"{i.Name}: {ex.Message}"; } })
            .Where(f => f != null).ToList();
        // Each entry names the interface and the container's error.
        Assert.Empty(failures);
    }

    [Fact]
    public void Every_screen_view_model_is_made_from_the_programs_start()
    {
        using var app = RunningApp.Start();
        // IoCConstruct builds each view model and fills its constructor parameters from the
        // container, so a failure points to a registration that a screen needs.
        var failures = typeof(RenvaRex.Core.App).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(MvxViewModel).IsAssignableFrom(t) && t.Namespace?.StartsWith("RenvaRex.Core.ViewModels") == true)
            .Select(t => { try { Mvx.IoCProvider.IoCConstruct(t); return null; } catch (Exception ex) { return $"{t.Name}: {ex.Message}"; } })
            .Where(f => f != null).ToList();
        Assert.Empty(failures);
    }
}

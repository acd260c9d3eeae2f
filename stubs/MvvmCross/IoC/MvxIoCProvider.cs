// Stand-in for MvvmCross (not served by NuGet here): the IoC container with constructor injection.
using System.Reflection;
using MvvmCross.Base;

namespace MvvmCross.IoC;

/// <summary>
/// Maps a service type to an instance (singleton), a factory run once (lazy singleton) or a
/// factory run on each resolve (dynamic). IoCConstruct picks the public constructor with the
/// most parameters that can all be resolved (parameters with defaults may stay unresolved).
/// A later registration for the same type replaces the earlier one.
/// </summary>
public class MvxIoCProvider : MvxSingleton<IMvxIoCProvider>, IMvxIoCProvider
{
    private sealed class Registration
    {
        public Func<object> Factory;
        public bool IsSingleton;
        public bool IsCreated;
        public object Instance;
    }

    private readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();
    private readonly Dictionary<Type, Type> _openGenericTypes = new Dictionary<Type, Type>();
    private readonly object _lock = new object();

    [ThreadStatic]
    private static HashSet<Type> _typesUnderConstruction;

    protected MvxIoCProvider()
    {
    }

    /// <summary>
    /// Creates the provider, which becomes Mvx.IoCProvider; returns the existing one if there is one.
    /// </summary>
    public static IMvxIoCProvider Initialize()
    {
        // Takes no options, whereas MvvmCross's Initialize accepts an optional IMvxIocOptions to
        // configure the container.
        return Instance ?? new MvxIoCProvider();
    }

    public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

    public bool CanResolve(Type type)
    {
        lock (_lock)
        {
            return _registrations.ContainsKey(type) || OpenGenericImplementation(type) != null;
        }
    }

    public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

    public object Resolve(Type type)
    {
        if (!TryResolve(type, out var resolved))
        {
            throw new MvxIoCResolveException("Failed to resolve type {0}", type.FullName);
        }

        return resolved;
    }

    public bool TryResolve<T>(out T resolved) where T : class
    {
        var found = TryResolve(typeof(T), out var value);
        resolved = (T)value;
        return found;
    }

    public bool TryResolve(Type type, out object resolved)
    {
        Registration registration;
        lock (_lock)
        {
            if (!_registrations.TryGetValue(type, out registration))
            {
                var implementation = OpenGenericImplementation(type);
                resolved = implementation == null ? null : IoCConstruct(implementation);
                return implementation != null;
            }

            if (registration.IsSingleton)
            {
                // Monitor is re-entrant, so a lazy singleton's constructor may resolve its own
                // dependencies on this thread.
                if (!registration.IsCreated)
                {
                    registration.Instance = registration.Factory();
                    registration.IsCreated = true;
                }

                resolved = registration.Instance;
                return true;
            }
        }

        resolved = registration.Factory();
        return true;
    }

    public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

    public object IoCConstruct(Type type)
    {
        _typesUnderConstruction ??= new HashSet<Type>();
        if (!_typesUnderConstruction.Add(type))
        {
            throw new MvxIoCResolveException("Circular dependency while constructing {0}", type.FullName);
        }

        try
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            string missing = null;
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                {
                    missing ??= string.Join(", ", parameters.Where(p => !CanResolve(p.ParameterType) && !p.HasDefaultValue).Select(p => p.ParameterType.Name));
                    continue;
                }

                var arguments = parameters
                    .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                    .ToArray();
                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException exception) when (exception.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }

            throw new MvxIoCResolveException("Failed to construct {0}: no public constructor whose parameters can all be resolved (missing: {1})", type.FullName, missing ?? "no public constructor");
        }
        finally
        {
            _typesUnderConstruction.Remove(type);
        }
    }

    public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        => RegisterSingleton(typeof(TInterface), theObject);

    public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        => RegisterSingleton(typeof(TInterface), () => theConstructor());

    public void RegisterSingleton(Type tInterface, object theObject)
        => Register(tInterface, new Registration { IsSingleton = true, IsCreated = true, Instance = theObject });

    public void RegisterSingleton(Type tInterface, Func<object> theConstructor)
        => Register(tInterface, new Registration { IsSingleton = true, Factory = theConstructor });

    public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        => RegisterType(typeof(TFrom), typeof(TTo));

    public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
        => RegisterType(typeof(TInterface), () => constructor());

    /// <summary>
    /// An open generic (IFoo&lt;&gt; to Foo&lt;&gt;) gives a new Foo&lt;T&gt; for each resolve of IFoo&lt;T&gt;.
    /// </summary>
    public void RegisterType(Type tFrom, Type tTo)
    {
        if (tFrom.IsGenericTypeDefinition)
        {
            lock (_lock)
            {
                _openGenericTypes[tFrom] = tTo;
            }
            return;
        }

        RegisterType(tFrom, () => IoCConstruct(tTo));
    }

    private Type OpenGenericImplementation(Type type)
    {
        return type.IsConstructedGenericType && _openGenericTypes.TryGetValue(type.GetGenericTypeDefinition(), out var open)
            ? open.MakeGenericType(type.GetGenericArguments())
            : null;
    }

    public void RegisterType(Type t, Func<object> constructor)
        => Register(t, new Registration { Factory = constructor });

    private void Register(Type type, Registration registration)
    {
        lock (_lock)
        {
            _registrations[type] = registration;
        }
    }
}

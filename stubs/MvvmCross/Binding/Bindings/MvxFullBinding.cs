// Stand-in for MvvmCross (not served by NuGet here): one live binding between a view and its data context.
using System.ComponentModel;
using System.Globalization;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Logging;

namespace MvvmCross.Binding.Bindings;

/// <summary>
/// Creates the target binding from the registry. OneWay and TwoWay listen to PropertyChanged
/// of every object along the source path and push the (converted) value to the target; when
/// the path cannot be read (null on the way) the target gets the fallback value or its type's
/// default. TwoWay and OneWayToSource write the target's reported changes back through
/// ConvertBack. Failures are logged, not thrown.
/// </summary>
public class MvxFullBinding : IMvxUpdateableBinding
{
    private static readonly MvxTargetBindingFactoryRegistry DefaultRegistry = new MvxTargetBindingFactoryRegistry();

    private readonly MvxBindingDescription _description;
    private readonly string[] _path;
    private readonly IMvxTargetBinding _targetBinding;
    private readonly MvxBindingMode _mode;
    private readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> _sourceSubscriptions
        = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();

    private object _dataContext;

    public MvxFullBinding(object target, MvxBindingDescription description)
    {
        _description = description;
        // Source paths are split only on dots, and each part is read as a plain non-indexed
        // property. An indexed step such as Items[0], which MvvmCross resolves, finds no property
        // here, so the target gets the fallback value.
        _path = string.IsNullOrEmpty(description.SourcePath) ? Array.Empty<string>() : description.SourcePath.Split('.');
        var targetName = description.TargetName ?? DefaultNameFor(target);
        if (!Registry().TryCreateBinding(target, targetName, out _targetBinding))
        {
            MvxLog.Instance.Warn($"Binding: no target binding for '{targetName}' on {target?.GetType().FullName}");
            return;
        }

        _mode = description.Mode == MvxBindingMode.Default ? _targetBinding.DefaultMode : description.Mode;
        if (_mode is MvxBindingMode.TwoWay or MvxBindingMode.OneWayToSource)
        {
            _targetBinding.SubscribeToEvents();
            _targetBinding.ValueChanged += OnTargetValueChanged;
        }
    }

    public object DataContext
    {
        get => _dataContext;
        set
        {
            _dataContext = value;
            if (_targetBinding == null)
            {
                return;
            }

            SubscribeToSource();
            if (_mode != MvxBindingMode.OneWayToSource)
            {
                UpdateTargetFromSource();
            }
        }
    }

    private static IMvxTargetBindingFactoryRegistry Registry()
    {
        IMvxTargetBindingFactoryRegistry registry = null;
        // With no IoC provider, or no registered IMvxTargetBindingFactoryRegistry, this stub falls
        // back to its own static registry. MvvmCross instead takes the target binding factory from
        // its binding singleton cache.
        return Mvx.IoCProvider?.TryResolve(out registry) == true ? registry : DefaultRegistry;
    }

    private static string DefaultNameFor(object target)
    {
        IMvxBindingNameLookup lookup = null;
        return target != null && Mvx.IoCProvider?.TryResolve(out lookup) == true ? lookup.DefaultFor(target.GetType()) : null;
    }

    private void SubscribeToSource()
    {
        UnsubscribeFromSource();
        if (_mode is not (MvxBindingMode.OneWay or MvxBindingMode.TwoWay))
        {
            return;
        }

        var current = _dataContext;
        foreach (var name in _path)
        {
            if (current == null)
            {
                return;
            }

            if (current is INotifyPropertyChanged notifying)
            {
                PropertyChangedEventHandler handler = (sender, args) =>
                {
                    if (string.IsNullOrEmpty(args.PropertyName) || args.PropertyName == name)
                    {
                        SubscribeToSource();
                        UpdateTargetFromSource();
                    }
                };
                notifying.PropertyChanged += handler;
                _sourceSubscriptions.Add((notifying, handler));
            }

            current = MvxPropertyLookup.FindProperty(current.GetType(), name)?.GetValue(current);
        }
    }

    private void UnsubscribeFromSource()
    {
        foreach (var (source, handler) in _sourceSubscriptions)
        {
            source.PropertyChanged -= handler;
        }

        _sourceSubscriptions.Clear();
    }

    private bool TryGetSourceValue(out object value)
    {
        value = _dataContext;
        if (value == null)
        {
            return false;
        }

        foreach (var name in _path)
        {
            var property = value == null ? null : MvxPropertyLookup.FindProperty(value.GetType(), name);
            if (property == null)
            {
                return false;
            }

            value = property.GetValue(value);
        }

        return true;
    }

    private void UpdateTargetFromSource()
    {
        try
        {
            object value;
            if (TryGetSourceValue(out var sourceValue))
            {
                value = _description.Converter == null
                    ? sourceValue
                    : _description.Converter.Convert(sourceValue, _targetBinding.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            else
            {
                value = _description.FallbackValue;
            }

            _targetBinding.SetValue(MakeSafe(value, _targetBinding.TargetType));
        }
        catch (Exception exception)
        {
            MvxLog.Instance.Error(exception, $"Binding: problem setting target from '{_description.SourcePath}'");
        }
    }

    private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs args)
    {
        if (_path.Length == 0)
        {
            return;
        }

        try
        {
            var owner = _dataContext;
            for (var i = 0; i < _path.Length - 1 && owner != null; i++)
            {
                owner = MvxPropertyLookup.FindProperty(owner.GetType(), _path[i])?.GetValue(owner);
            }

            var property = owner == null ? null : MvxPropertyLookup.FindProperty(owner.GetType(), _path[^1]);
            if (property == null || !property.CanWrite)
            {
                return;
            }

            var value = _description.Converter == null
                ? args.Value
                : _description.Converter.ConvertBack(args.Value, property.PropertyType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            property.SetValue(owner, MakeSafe(value, property.PropertyType));
        }
        catch (Exception exception)
        {
            MvxLog.Instance.Error(exception, $"Binding: problem setting source '{_description.SourcePath}'");
        }
    }

    /// <summary>
    /// Null becomes the type's default; other values are turned into the type when they can be
    /// (ToString for strings, enum names or numbers, IConvertible numbers).
    /// </summary>
    private static object MakeSafe(object value, Type type)
    {
        if (type == null || type == typeof(object))
        {
            return value;
        }

        if (value == null)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        var underlying = Nullable.GetUnderlyingType(type) ?? type;
        if (underlying.IsInstanceOfType(value))
        {
            return value;
        }

        try
        {
            if (underlying == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.CurrentUICulture);
            }

            if (underlying.IsEnum)
            {
                return value is string text ? Enum.Parse(underlying, text, true) : Enum.ToObject(underlying, value);
            }

            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
            {
                return Convert.ChangeType(value, underlying, CultureInfo.CurrentUICulture);
            }
        }
        catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException or ArgumentException)
        {
        }

        return value;
    }

    public void Dispose()
    {
        UnsubscribeFromSource();
        if (_targetBinding != null)
        {
            _targetBinding.ValueChanged -= OnTargetValueChanged;
            _targetBinding.Dispose();
        }
    }
}

// Stand-in for MvvmCross (not served by NuGet here): the shared part of fluent binding descriptions.
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.ValueConverters;
using MvvmCross.Converters;
using MvvmCross.Exceptions;

namespace MvvmCross.Binding.BindingContext;

/// <summary>
/// For/To/mode/conversion calls fill one MvxBindingDescription; Apply creates the binding.
/// TSelf is the derived description type, so the chained calls keep it.
/// </summary>
public abstract class MvxBaseFluentBindingDescription<TTarget, TSelf>
    where TTarget : class
    where TSelf : MvxBaseFluentBindingDescription<TTarget, TSelf>
{
    private readonly IMvxBindingContextOwner _bindingContextOwner;
    private readonly TTarget _target;

    protected MvxBaseFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
    {
        _bindingContextOwner = bindingContextOwner;
        _target = target;
    }

    protected MvxBindingDescription BindingDescription { get; } = new MvxBindingDescription();

    public TSelf For(string targetPropertyName)
    {
        BindingDescription.TargetName = targetPropertyName;
        return (TSelf)this;
    }

    public TSelf For(Expression<Func<TTarget, object>> targetPropertyPath)
    {
        return For(MvxPropertyLookup.GetPath(targetPropertyPath));
    }

    public TSelf To(string sourcePropertyPath)
    {
        BindingDescription.SourcePath = sourcePropertyPath;
        return (TSelf)this;
    }

    protected TSelf ToPath(LambdaExpression sourcePropertyPath)
    {
        return To(MvxPropertyLookup.GetPath(sourcePropertyPath));
    }

    public TSelf Mode(MvxBindingMode mode)
    {
        BindingDescription.Mode = mode;
        return (TSelf)this;
    }

    public TSelf OneWay() => Mode(MvxBindingMode.OneWay);

    public TSelf TwoWay() => Mode(MvxBindingMode.TwoWay);

    public TSelf OneTime() => Mode(MvxBindingMode.OneTime);

    public TSelf OneWayToSource() => Mode(MvxBindingMode.OneWayToSource);

    public TSelf WithConversion(IMvxValueConverter converter, object converterParameter = null)
    {
        BindingDescription.Converter = converter;
        BindingDescription.ConverterParameter = converterParameter;
        return (TSelf)this;
    }

    public TSelf WithConversion<TValueConverter>(object converterParameter = null)
        where TValueConverter : IMvxValueConverter, new()
        => WithConversion(new TValueConverter(), converterParameter);

    /// <summary>
    /// The bound command runs with this parameter.
    /// </summary>
    public TSelf CommandParameter(object parameter) => WithConversion(new MvxCommandParameterValueConverter(), parameter);

    /// <summary>
    /// Creates the binding with the owner's current data context and registers it with the
    /// owner's binding context.
    /// </summary>
    public void Apply()
    {
        var context = _bindingContextOwner.BindingContext
                      ?? throw new MvxException("Null BindingContext on {0}", _bindingContextOwner.GetType().Name);
        var binding = new MvxFullBinding(_target, BindingDescription)
        {
            DataContext = context.DataContext
        };
        context.RegisterBinding(_target, binding);
    }
}

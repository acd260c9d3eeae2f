// Stand-in for MvvmCross (not served by NuGet here): a fluent binding description with a typed source.
using System.Linq.Expressions;

namespace MvvmCross.Binding.BindingContext;

public class MvxFluentBindingDescription<TTarget, TSource>
    : MvxBaseFluentBindingDescription<TTarget, MvxFluentBindingDescription<TTarget, TSource>>
    where TTarget : class
{
    public MvxFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
        : base(bindingContextOwner, target)
    {
    }

    public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty) => ToPath(sourceProperty);
}

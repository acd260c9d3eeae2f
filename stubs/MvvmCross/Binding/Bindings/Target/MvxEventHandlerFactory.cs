// Stand-in for MvvmCross (not served by NuGet here): builds a handler of any event delegate type.
using System.Linq.Expressions;

namespace MvvmCross.Binding.Bindings.Target;

internal static class MvxEventHandlerFactory
{
    /// <summary>
    /// A delegate of the event's handler type that ignores its arguments and runs the action.
    /// </summary>
    public static Delegate Create(Type delegateType, Action action)
    {
        var invoke = delegateType.GetMethod("Invoke");
        var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        Expression body = Expression.Invoke(Expression.Constant(action));
        if (invoke.ReturnType != typeof(void))
        {
            body = Expression.Block(body, Expression.Default(invoke.ReturnType));
        }

        return Expression.Lambda(delegateType, body, parameters).Compile();
    }
}

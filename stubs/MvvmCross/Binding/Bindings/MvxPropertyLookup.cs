// Stand-in for MvvmCross (not served by NuGet here): property lookup and expression paths for bindings.
using System.Linq.Expressions;
using System.Reflection;

namespace MvvmCross.Binding.Bindings;

internal static class MvxPropertyLookup
{
    /// <summary>
    /// The public instance property of that name declared nearest to the type (so a 'new'
    /// property wins over the one it hides), else one of the type's interfaces.
    /// </summary>
    public static PropertyInfo FindProperty(Type type, string name)
    {
        for (var current = type; current != null; current = current.BaseType)
        {
            var property = current.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                return property;
            }
        }

        return type.GetInterfaces()
            .Select(i => i.GetProperty(name))
            .FirstOrDefault(p => p != null && p.GetIndexParameters().Length == 0);
    }

    /// <summary>
    /// "A.B" for x => x.A.B; "" for x => x.
    /// </summary>
    public static string GetPath(LambdaExpression expression)
    {
        var names = new List<string>();
        var current = expression.Body;
        while (true)
        {
            switch (current)
            {
                case UnaryExpression unary when unary.NodeType is ExpressionType.Convert or ExpressionType.ConvertChecked:
                    current = unary.Operand;
                    continue;
                case MemberExpression member:
                    names.Insert(0, member.Member.Name);
                    current = member.Expression;
                    continue;
                case ParameterExpression:
                    return string.Join(".", names);
                default:
                    throw new ArgumentException("Binding expression must be a property path: " + expression);
            }
        }
    }
}

// Stand-in for Mono.Android (no Android workload here): Java.Lang.Class, the Java class of a type; there is no Java VM, so it has no fields or constructors.
using Java.Lang.Reflect;

namespace Java.Lang;

public sealed class Class : Object
{
    static readonly Dictionary<string, Class> _classes = new();

    readonly string _name;

    Class(string name)
    {
        _name = name;
    }

    public string Name => _name;

    /// <summary>One class object per type, so classes compare by reference as in Java.</summary>
    public static Class FromType(Type type) => ForName(type.FullName);

    public static Class ForName(string className)
    {
        lock (_classes)
        {
            if (!_classes.TryGetValue(className, out var value))
                _classes[className] = value = new Class(className);
            return value;
        }
    }

    public Field GetDeclaredField(string name) => throw new NoSuchFieldException(name);

    public Field[] GetDeclaredFields() => System.Array.Empty<Field>();

    public Constructor[] GetDeclaredConstructors() => System.Array.Empty<Constructor>();

    public Method GetDeclaredMethod(string name, params Class[] parameterTypes) => throw new NoSuchMethodException(name);

    public override string ToString() => "class " + _name;
}

/*
 * Makes deep copies by reflection. DeepCloneByExpressionTrees starts Copy with an empty map keyed
 * by reference identity. Copy then walks each object's fields and recurses into every field whose
 * type IsShared does not cover. Arrays go through Clone and then CopyElements, which visits every
 * index of every dimension and copies each element back through Copy. One map serves the whole
 * call, and it records each reference-type copy before that copy's fields are filled. A later
 * visit to the same object therefore returns the copy in progress instead of recursing forever.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RenvaRex.Core.Utilities.Extensions;

/// <summary>
/// Deep copies of settings objects, so a copy can be edited without touching the original.
/// </summary>
public static class DeepCloneExtensions
{
    /// <summary>
    /// Built once as a delegate to object's protected MemberwiseClone. It gives a shallow copy
    /// whose fields the loop below then replaces.
    /// </summary>
    private static readonly Func<object, object> MemberwiseCloneMethod =
        (Func<object, object>)typeof(object)
            .GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic)!
            .CreateDelegate(typeof(Func<object, object>));

    /// <summary>
    /// Copies the whole object graph field by field, private fields included. Strings, enums,
    /// primitives, types and delegates are shared; an object reached twice is copied once, so
    /// cycles and shared references keep their shape. Null gives null.
    /// </summary>
    public static T DeepCloneByExpressionTrees<T>(this T original) =>
        (T)Copy(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));

    private static object Copy(object source, Dictionary<object, object> copies)
    {
        if (source == null)
            return null;

        var type = source.GetType();
        if (IsShared(type))
            return source;

        // Value types skip the lookup, because GetValue boxes a struct into a new object on each
        // read, so reference identity would never match.
        if (!type.IsValueType && copies.TryGetValue(source, out var existing))
            return existing;

        if (source is Array array)
        {
            var arrayCopy = (Array)array.Clone();
            copies[source] = arrayCopy;
            // Arrays whose element type is shared, such as int[] or string[], are complete after
            // Clone.
            if (!IsShared(type.GetElementType()!))
            {
                var indices = new int[array.Rank];
                CopyElements(array, arrayCopy, 0, indices, copies);
            }

            return arrayCopy;
        }

        var copy = MemberwiseCloneMethod(source);
        if (!type.IsValueType)
            copies[source] = copy;

        // With DeclaredOnly, each type in the chain lists only its own fields. Inherited private
        // fields are reached this way, and no field is set twice.
        for (var t = type; t != null; t = t.BaseType)
        {
            foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (IsShared(field.FieldType))
                    continue;

                field.SetValue(copy, Copy(field.GetValue(source), copies));
            }
        }

        return copy;
    }

    private static void CopyElements(Array source, Array target, int dimension, int[] indices, Dictionary<object, object> copies)
    {
        for (var i = source.GetLowerBound(dimension); i <= source.GetUpperBound(dimension); i++)
        {
            indices[dimension] = i;
            if (dimension < source.Rank - 1)
                CopyElements(source, target, dimension + 1, indices, copies);
            else
                target.SetValue(Copy(source.GetValue(indices), copies), indices);
        }
    }

    private static bool IsShared(Type type) =>
        type.IsPrimitive
        || type.IsEnum
        || type.IsPointer
        || type == typeof(string)
        || type == typeof(decimal)
        || type == typeof(DateTime)
        || type == typeof(DateTimeOffset)
        || type == typeof(TimeSpan)
        || type == typeof(Guid)
        || typeof(Type).IsAssignableFrom(type)
        || typeof(Delegate).IsAssignableFrom(type);
}

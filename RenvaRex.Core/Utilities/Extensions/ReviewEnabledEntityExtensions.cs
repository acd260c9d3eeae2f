using System.Reflection;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Extensions;

public static class ReviewEnabledEntityExtensions
{
    private static readonly MethodInfo MemberwiseCloneMethod =
        typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// A shallow copy of the entity, of its own concrete type, so a screen can change its review
    /// summary without touching the caller's instance. Null gives null.
    /// </summary>
    public static IReviewEnabledEntity Copy(this IReviewEnabledEntity entity) =>
        entity == null ? null : (IReviewEnabledEntity)MemberwiseCloneMethod.Invoke(entity, null);
}

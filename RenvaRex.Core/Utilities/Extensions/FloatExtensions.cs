/*
 * Single-precision counterpart of the double comparison: a tolerance relative to combined
 * magnitude, an absolute check near zero, and a nullable overload.
 */
namespace RenvaRex.Core.Utilities.Extensions
{
    public static class FloatExtensions
    {
        public static bool Approximate(this float first, float second, float epsilon = 0.000001f)
        {
            var absFirst = Math.Abs(first);
            var absSecond = Math.Abs(second);
            var delta = Math.Abs(first - second);
            if (first == second)
            {
                return true;
            }

            // A relative ratio against a zero operand would be 1 for any nonzero other value, so
            // absolute difference is used.
            if (first == 0 || second == 0 || delta < float.Epsilon)
            {
                return delta < epsilon;
            }

            return (delta / (absFirst + absSecond)) < epsilon;
        }

        public static bool Approximate(this float? first, float? second, float epsilon = 0.000001f)
        {
            if (first == null && second == null)
            {
                return true;
            }

            // Exactly one null never matches, while two nulls count as equal.
            if (first != null && second == null || first == null && second != null)
            {
                return false;
            }

            return first.Value.Approximate(second.Value, epsilon);
        }
    }
}

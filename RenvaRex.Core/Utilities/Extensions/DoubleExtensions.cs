/*
 * Compares doubles with a tolerance scaled to their combined magnitude, handles null for nullable
 * values, and converts between degrees and radians.
 */
namespace RenvaRex.Core.Utilities.Extensions
{
    public static class DoubleExtensions
    {
        public static bool Approximate(this double first, double second, double epsilon = 0.000001)
        {
            var absFirst = Math.Abs(first);
            var absSecond = Math.Abs(second);
            var delta = Math.Abs(first - second);
            if (first == second)
            {
                return true;
            }

            // With one side zero the relative ratio below would always be 1, so the absolute
            // difference is compared to epsilon instead.
            if (first == 0 || second == 0 || delta < double.Epsilon)
            {
                return delta < epsilon;
            }

            // Example: 100 and 100.00005 give 0.00005 / 200.00005 ≈ 2.5e-7, under the default
            // 1e-6, so the result is true.
            return (delta / (absFirst + absSecond)) < epsilon;
        }

        public static bool Approximate(this double? first, double? second, double epsilon = 0.000001)
        {
            if (first == null && second == null)
            {
                return true;
            }

            if (first != null && second == null || first == null && second != null)
            {
                return false;
            }

            return first.Value.Approximate(second.Value, epsilon);
        }
        public static double DegreesToRadians(this double degrees) => Math.PI / 180 * degrees;

        public static double RadiansToDegrees(this double radians)
            => 180 / Math.PI * radians;
    }
}

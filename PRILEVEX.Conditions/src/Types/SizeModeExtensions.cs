/*
 * Comparisons behind the size conditions: IsMatch tests a value against one or two bounds
 * according to the SizeMode. UsesTwoValues tells Update whether an upper bound must be read.
 */
using PRILEVEX.Logging;

namespace PRILEVEX.Conditions.Types
{
    public static class SizeModeExtensions
    {
        public static bool IsMatch(this SizeMode sizeMode, decimal lowerValue, decimal upperValue, decimal value)
        {
            switch (sizeMode)
            {
                case SizeMode.GreaterThan: return value > lowerValue;
                case SizeMode.LessThan: return value < lowerValue;
                case SizeMode.EqualTo: return value == lowerValue;
                // Between includes both bounds and NotBetween excludes them: with bounds 2 and 5,
                // value 5 is Between and value 6 is NotBetween.
                case SizeMode.Between: return value >= lowerValue && value <= upperValue;
                case SizeMode.NotBetween: return value < lowerValue || value > upperValue;
            }

            // Any value outside the listed modes throws.
            throw MftContext.ForConditions.InvalidSizeMode().ToConditionsException();
        }

        public static bool UsesTwoValues(this SizeMode sizeMode)
        {
            return sizeMode == SizeMode.Between ||
                   sizeMode == SizeMode.NotBetween;
        }
    }
}

/*
 * Comparison mode; only Between and NotBetween use the upper bound.
 */
namespace PRILEVEX.Conditions.Types
{
    public enum SizeMode
    {
        EqualTo,
        GreaterThan,
        LessThan,
        Between,
        NotBetween
    }
}

/*
 * Each member is a condition class name without its "Condition" suffix; GetConditionType parses
 * it.
 */
namespace PRILEVEX.Conditions.Types
{
    public enum ConditionType
    {
        Priority,
        Sensitivity,
        AttachmentSize,
        AttachmentCount
    }
}

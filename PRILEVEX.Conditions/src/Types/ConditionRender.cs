/*
 * Editor layout a condition reports through RenderEngine; Choice, Flags and Size each come from
 * one base class.
 */
namespace PRILEVEX.Conditions.Types
{
    public enum ConditionRender
    {
        Invalid = 0,
        Choice = 1,
        Flags = 2,
        Size = 3
    }
}

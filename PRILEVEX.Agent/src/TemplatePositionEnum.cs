namespace PRILEVEX.Agent
{
    /// <summary>
    /// Where template text is placed.
    /// </summary>
    public enum TemplatePositionEnum
    {
        Prepend,
        Append,
        Attach
    }
}

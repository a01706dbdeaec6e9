namespace PRILEVEX.Agent
{
    /// <summary>
    /// Body format a text is rendered for.
    /// </summary>
    public enum EmailBodyTypeEnum
    {
        Html,
        Plain,
        Rtf
    }
}

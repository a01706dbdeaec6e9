namespace PRILEVEX.DataLayer.Schema.Types
{
    /// <summary>
    /// A boolean stored in a TINYINT column.
    /// </summary>
    public enum YesNoByte : byte
    {
        No = 0,
        Yes = 1
    }

    public static class YesNoExtensions
    {
        public static bool ToBool(this YesNoByte value)
        {
            return value != YesNoByte.No;
        }

        public static YesNoByte Negate(this YesNoByte value)
        {
            return (!value.ToBool()).ToYesNoByte();
        }

        public static YesNoByte ToYesNoByte(this bool value)
        {
            return value ? YesNoByte.Yes : YesNoByte.No;
        }
    }
}

namespace PRILEVEX.DataLayer
{
    /// <summary>
    /// A value that stands for its text: it converts to that string, so it can key string dictionaries.
    /// </summary>
    public class Stringable
    {
        private readonly string value;

        public Stringable(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }

        public static implicit operator string(Stringable stringable)
        {
            return stringable == null ? null : stringable.value;
        }
    }
}

/*
 * Runs the localization generator once; command-line arguments are not used.
 */
namespace PRILEVEX.Localization
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Generator.GenerateLocalizationFromResourceFile();
        }
    }
}

/*
 * Maps a network share through the NetworkDrive wrapper, forcing the mapping, making it
 * persistent, saving credentials and never prompting. The overload that takes a domain folds a
 * non-empty domain into the user name and then calls the three-argument overload. Errors are
 * logged rather than thrown, so callers get no sign of failure.
 */
using aejw.Network;
using ObdeRen.LoggingAndExceptions;


namespace ObdeRen.Util
{
    public class NetworkDriveMapper
    {
        public static void Map(string share, string username, string password, string domain)
        {
            if (domain == null || domain.Length == 0)
            {
                Map(share, username, password);
            }
            else
            {
                // For example, domain "CORP" and user "svc" become "CORP\svc".
                Map(share, domain + "\\" + username, password);
            }
        }

        public static void Map(string share, string username, string password)
        {
            NetworkDrive oNetDrive = new NetworkDrive();
            try
            {
                oNetDrive.Force = true;
                oNetDrive.Persistent = true;
                oNetDrive.LocalDrive = "";
                oNetDrive.PromptForCredentials = false;
                oNetDrive.ShareName = share;
                oNetDrive.SaveCredentials = true;
                oNetDrive.MapDrive(username,password);
            }
            catch (System.Exception oEx)
            {
                Context.GenericContext("NET USE error", oEx).Log();
            }
            oNetDrive = null;
        }
    }
}

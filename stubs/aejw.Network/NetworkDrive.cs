// Stand-in for aejw.Network.NetworkDrive (Windows share mapping through mpr.dll), which is not served.
// On this machine shares are plain paths: mapping with no drive letter has nothing to do, so MapDrive only
// checks that the share can be reached.
namespace aejw.Network
{
    using System.IO;

    public class NetworkDrive
    {
        public bool Force { get; set; }
        public bool Persistent { get; set; }
        public string LocalDrive { get; set; }
        public bool PromptForCredentials { get; set; }
        public string ShareName { get; set; }
        public bool SaveCredentials { get; set; }

        public void MapDrive(string username, string password)
        {
            if (!Directory.Exists(ShareName))
            {
                throw new IOException("The share '" + ShareName + "' cannot be reached.");
            }
        }
    }
}

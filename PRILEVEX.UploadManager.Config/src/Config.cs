namespace PRILEVEX.UploadManager.Config
{
    /// <summary>
    /// Values are fixed in code and read from no configuration file, so changing any of them needs
    /// a rebuild.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Time in milliseconds between thread checks
        /// </summary>
        public static int ThreadCheckInterval
        {
            get
            {
                // Ten milliseconds, so a loop that waits this long between checks wakes about 100
                // times a second.
                return 10;
            }
        }

        /// <summary>
        /// Time in milliseconds between checking for new entries in status table
        /// </summary>
        public static int CheckForNewEntriesInterval
        {
            get 
            {
                // 10 seconds
                return 10000;
            }
        }

        /// <summary>
        /// Defifnies time used for thread retry 
        /// </summary>
        public static int RetryInterval
        {
            get
            {
                //2 Minutes
                return 120;
            }
        }

        /// <summary>
        /// Number of processing attempts before a job is aborted
        /// </summary>
        public static int ProcessAttemptsBeforeJobIsAborted
        {
            get
            {
                // A job gets three processing attempts in total before it is aborted.
                return 3;
            }
        }
    }
}

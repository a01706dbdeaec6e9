namespace QuariTo.ActiveDirectory.Properties
{
    /// <summary>
    /// ADSync timings; an applicationSettings section "QuariTo.ActiveDirectory.Properties.Settings"
    /// in the host's config overrides the defaults.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Pause between two polling passes over the watched objects.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:30")]
        public global::System.TimeSpan ADSYNC_ThreadSleep
        {
            get { return ((global::System.TimeSpan)(this["ADSYNC_ThreadSleep"])); }
        }

        /// <summary>
        /// Pause before the next pass after a pass failed.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:01:00")]
        public global::System.TimeSpan ADSYNC_RetrySleep
        {
            get { return ((global::System.TimeSpan)(this["ADSYNC_RetrySleep"])); }
        }
    }
}

/*
 * Points the current application domain's configuration file at a given path through domain data.
 */
using System;

namespace PRILEVEX.Util
{
    public static class Util
    {
        private static readonly String AppConfigKey = "APP_CONFIG_FILE";

        public static void ChangeAppDomainConfigFile(String configFilePath)
        {
            (AppDomain.CurrentDomain).SetData(AppConfigKey, configFilePath);
        }
    }
}

/*
 * Holds fixed values shared by the plugin: the license module id used by the entry point's
 * attribute, the logging endpoints, and the project, source and release values that become log
 * properties and Sentry tags.
 */
namespace Plugin
{
    public static class Consts
    {
        /// <summary>
        /// Id требует лицензии
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;

        public const string SentryDsn = "https://<sentry-public-key>@sentry.example/15";
        public const string ElkUrl = "https://elk.example";
        public const string ReleaseVersion = "10.8.14";

        /// <summary>
        ///  [qa, dev]
        /// </summary>
        public const string ReleaseType = "dev";

        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "Plugin.SailPlay";
    }
}

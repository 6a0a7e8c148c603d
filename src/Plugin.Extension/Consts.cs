/*
 * Holds compile-time constants for the plugin: a license module id, a user PIN, monitoring
 * endpoints, and release, project, source and plugin name labels.
 */
namespace Plugin.Extension
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;

        public const string IikoUserPin = "YOUR_IIKO_USER_PIN";

        public const string SentryDsn = "https://YOUR_SENTRY_KEY@sentry.monitoring.example/49";

        public const string ElkUrl = "https://crm4rest.elk.monitoring.example";

        /// <summary>
        /// Because these are const, their values are copied into any code compiled against them, so
        /// changing one needs that code rebuilt.
        /// </summary>
        public const string ReleaseVersion = "0.5";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-ixtano";
        public const string SourceName = "plugin";
        public const string PluginName = "IxtanoPlugin";
    }
}

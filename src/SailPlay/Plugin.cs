using System;
using System.Collections.Generic;

namespace Plugin.SailPlay
{
    /// <summary>
    /// Запуск и остановка SailPlay-части плагина.
    /// </summary>
    public static class Plugin
    {
        /// <summary>
        /// Запуск; подписки, которые нужно освободить при остановке, кладутся в <paramref name="subscriptions"/>.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            PluginContext.Logger.Information("SailPlay running: {ProjectName} {ReleaseType} {ReleaseVersion}", projectName, releaseType, releaseVersion);
        }

        /// <summary>
        /// Остановка.
        /// </summary>
        public static void Stop()
        {
            PluginContext.Logger.Information("SailPlay stopping");
        }
    }
}

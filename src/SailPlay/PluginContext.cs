using Serilog;
using Serilog.Core;

namespace Plugin.SailPlay
{
    /// <summary>
    /// Контекст SailPlay-части плагина.
    /// </summary>
    public static class PluginContext
    {
        /// <summary>
        /// Логгер SailPlay-части; до инициализации ничего не пишет.
        /// </summary>
        public static ILogger Logger { get; private set; } = Serilog.Core.Logger.None;

        /// <summary>
        /// Строит контекст из уже настроенного статического логгера Serilog.
        /// </summary>
        public static void Initialize()
        {
            Logger = Log.ForContext(Constants.SourceContextPropertyName, Consts.PluginName);
        }
    }
}

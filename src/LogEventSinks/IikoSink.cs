using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    /// <summary>
    /// Maps Serilog levels to the terminal log: Error keeps its exception, Information goes to
    /// Info, and every other level, including Verbose, Debug and Fatal, goes to Warn.
    /// </summary>
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            var renderMessage = logEvent.RenderMessage(_formatProvider);

            switch (logEvent.Level)
            {
                // This guarded case must stay above the plain Error case, or errors would lose
                // their exception.
                case LogEventLevel.Error when logEvent.Exception != null:
                    PluginContext.Log.Error(renderMessage, logEvent.Exception);
                    break;
                case LogEventLevel.Error:
                    PluginContext.Log.Error(renderMessage);
                    break;
                default:
                    if (logEvent.Level == LogEventLevel.Information)
                        PluginContext.Log.Info(renderMessage);
                    else
                        PluginContext.Log.Warn(renderMessage);
                    break;
            }
        }
    }
}

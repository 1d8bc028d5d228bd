using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    /// <summary>
    /// Maps Serilog levels to the terminal log: Error and Fatal go to Error with their exception,
    /// Information goes to Info, and every other level, including Verbose and Debug, goes to Warn.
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
                case LogEventLevel.Fatal when logEvent.Exception != null:
                    PluginContext.Log.Error(renderMessage, logEvent.Exception);
                    break;
                case LogEventLevel.Error:
                case LogEventLevel.Fatal:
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

// Replacement for Sentry.Serilog, which no registry serves: a Serilog sink that hands each event
// on to the served Sentry SDK.
using System;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    /// <summary>
    /// Sentry's options and the Serilog levels from which events become breadcrumbs and Sentry events.
    /// </summary>
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; } = LogEventLevel.Information;
        public LogEventLevel MinimumEventLevel { get; set; } = LogEventLevel.Error;
    }

    public static class SentrySinkExtensions
    {
        /// <summary>
        /// Starts the Sentry SDK with the configured options and writes the log to it.
        /// </summary>
        public static LoggerConfiguration Sentry(
            this LoggerSinkConfiguration loggerConfiguration,
            Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            return loggerConfiguration.Sink(new SentrySink(options, SentrySdk.Init(options)));
        }
    }

    /// <summary>
    /// Disposing the sink closes the SDK, which flushes what is buffered.
    /// </summary>
    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;
        private readonly IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options, IDisposable sdk)
        {
            _options = options;
            _sdk = sdk;
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            // From Information up, Serilog's levels follow Sentry's in the same order; the levels
            // below Information become Debug.
            var level = (int)logEvent.Level - (int)LogEventLevel.Information;

            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                {
                    Message = message,
                    Level = (SentryLevel)Math.Max(level + (int)SentryLevel.Info, (int)SentryLevel.Debug)
                });
            }

            if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)Math.Max(level, (int)BreadcrumbLevel.Debug));
            }
        }

        public void Dispose()
        {
            _sdk.Dispose();
        }
    }
}

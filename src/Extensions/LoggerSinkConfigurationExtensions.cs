/*
 * Adds an IikoSink method to Serilog's WriteTo configuration. It registers a
 * LogEventSinks.IikoSink with the given format provider at Verbose minimum, so that sink receives
 * every event.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink(new LogEventSinks.IikoSink(formatProvider), LogEventLevel.Verbose);
        }
    }
}

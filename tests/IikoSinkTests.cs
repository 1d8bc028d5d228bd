/*
 * Checks how IikoSink maps Serilog levels onto terminal log calls. Information goes to Info and
 * Warning to Warn, while Error and Fatal both go to Error. The exception is passed on only when
 * the event carries one, and templates are rendered, so "failed {Code}" with 7 becomes "failed 7".
 */
using System;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    public class IikoSinkTests
    {
        [Fact]
        public void EachLevelReachesItsTerminalLogCall()
        {
            var log = new RecordingLog();
            PluginContext.Log = log;
            var error = new Exception("e");
            var fatal = new Exception("x");

            using (var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger())
            {
                logger.Error(error, "failed {Code}", 7);
                logger.Error("plain");
                logger.Information("info");
                logger.Warning("warn");
                logger.Fatal(fatal, "boom");
                logger.Fatal("doom");
            }

            Assert.Equal(new[]
            {
                ("ERROR failed 7", error),
                ("ERROR plain", null),
                ("INFO info", null),
                ("WARN warn", null),
                ("ERROR boom", fatal),
                ("ERROR doom", null),
            }, log.Lines);
        }
    }
}

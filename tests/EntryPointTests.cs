/*
 * Tests that start and stop EntryPoint against the example Host and a RecordingLog, checking the
 * order of terminal log lines and what reaches Sentry. xUnit creates a new class instance for each
 * test, so the constructor resets the shared static PluginContext every time. Parallel runs are
 * turned off alongside RecordingLog, so tests don't overwrite each other's context.
 */
using System;
using System.Linq;
using Plugin.Example;
using Resto.Front.Api;
using Sentry;
using Xunit;

namespace Plugin.Tests
{
    public class EntryPointTests
    {
        private readonly RecordingLog log = new RecordingLog();

        public EntryPointTests()
        {
            PluginContext.Log = log;
            PluginContext.Operations = new Host(new Terminal(Guid.NewGuid(), "Bar 1"), new Restaurant("Cafe Nord", "042"));
        }

        [Fact]
        public void StartWarnsAfterTheSailPlayRunAndReportsToSentry()
        {
            using (new EntryPoint())
            {
                var lines = log.Lines.Select(item => item.Line).ToList();
                var run = lines.FindIndex(line => line.StartsWith("INFO SailPlay running"));
                var warning = lines.FindIndex(line => line.StartsWith("WARN Start project:")
                    && line.Contains("iiko-sailplay") && line.Contains("10.8.14") && line.Contains("dev"));
                // FindIndex gives -1 when nothing matches. If the warning is missing, the range is
                // 0 to -2 and the test fails. If the run line is missing, -1 falls below 0 and the
                // test fails too.
                Assert.InRange(run, 0, warning - 1);
                Assert.NotEqual(SentryId.Empty, SentrySdk.LastEventId);
            }
        }

        [Fact]
        public void ErrorsReachSentryWithTheTerminalAndRestaurantTags()
        {
            SentryEvent sent = null;
            var failure = new InvalidOperationException("failed");

            using (new EntryPoint())
            {
                // The processor records each event as it is sent and returns it, so the event
                // still goes on to Sentry.
                SentrySdk.ConfigureScope(scope => scope.AddEventProcessor(item => sent = item));
                Serilog.Log.Error(failure, "Order {Number} failed", 12);
            }

            // The event is checked after disposal. The template with Number 12 renders as "Order
            // 12 failed".
            Assert.Equal(("Order 12 failed", SentryLevel.Error, failure), (sent.Message.Message, sent.Level, sent.Exception));
            Assert.Equal("Bar 1", sent.Tags["TerminalName"]);
            Assert.Equal("Cafe Nord", sent.Tags["RestaurantName"]);
            Assert.Equal("042", sent.Tags["DepartmentCode"]);
        }

        [Fact]
        public void StopLogsTheSailPlayStopAndThenPluginStopped()
        {
            var plugin = new EntryPoint();
            // Clearing drops the start lines, so only what stopping writes is compared.
            log.Lines.Clear();

            plugin.Dispose();

            Assert.Equal(new[] { "INFO SailPlay stopping", "INFO Plugin stopped." }, log.Lines.Select(item => item.Line));
        }

        [Fact]
        public void FailingStartDoesNotThrowAndLogsTheError()
        {
            var failure = new InvalidOperationException("no terminal");
            // Both host calls throw, so startup fails on its first host query.
            PluginContext.Operations = new FailingHost(failure);

            new EntryPoint();

            // A failed start leaves exactly one line: the exception's message at ERROR, with the
            // exception beside it.
            Assert.Equal(("ERROR no terminal", failure), Assert.Single(log.Lines));
        }

        private sealed class FailingHost(Exception failure) : IOperationService
        {
            public ITerminal GetHostTerminal() => throw failure;
            public IRestaurant GetHostRestaurant() => throw failure;
        }
    }
}

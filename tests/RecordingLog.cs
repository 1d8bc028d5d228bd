using System;
using System.Collections.Generic;
using Resto.Front.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    /// <summary>
    /// A terminal log that records each line as "LEVEL message", with the exception beside it.
    /// </summary>
    public sealed class RecordingLog : ILog
    {
        public List<(string Line, Exception Exception)> Lines { get; } = new List<(string, Exception)>();

        public void Info(string message) => Lines.Add(("INFO " + message, null));
        public void Warn(string message) => Lines.Add(("WARN " + message, null));
        public void Error(string message) => Lines.Add(("ERROR " + message, null));
        public void Error(string message, Exception exception) => Lines.Add(("ERROR " + message, exception));
    }
}

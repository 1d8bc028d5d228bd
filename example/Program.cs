using System;
using Resto.Front.Api;

namespace Plugin.Example
{
    /// <summary>
    /// Does iikoFront's part once its licence check has passed: sets the host's services, creates the
    /// plug-in, waits for Enter or the end of input and stops the plug-in.
    /// Arguments: terminal name, restaurant name, department code.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            PluginContext.Log = new ConsoleLog();
            PluginContext.Operations = new Host(new Terminal(Guid.NewGuid(), args[0]), new Restaurant(args[1], args[2]));
            var plugin = new EntryPoint();
            Console.ReadLine();
            plugin.Dispose();
        }
    }

    /// <summary>
    /// The terminal's plug-in log, printed to the console.
    /// </summary>
    public sealed class ConsoleLog : ILog
    {
        public void Info(string message) => Console.WriteLine("INFO " + message);
        public void Warn(string message) => Console.WriteLine("WARN " + message);
        public void Error(string message) => Console.WriteLine("ERROR " + message);
        public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + Environment.NewLine + exception);
    }

    public sealed record Terminal(Guid Id, string Name) : ITerminal;

    public sealed record Restaurant(string Name, string DepartmentCode) : IRestaurant;

    /// <summary>
    /// The host terminal and its restaurant.
    /// </summary>
    public sealed class Host(ITerminal terminal, IRestaurant restaurant) : IOperationService
    {
        public ITerminal GetHostTerminal() => terminal;
        public IRestaurant GetHostRestaurant() => restaurant;
    }
}

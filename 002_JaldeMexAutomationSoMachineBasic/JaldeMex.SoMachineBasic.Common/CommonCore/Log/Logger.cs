/*
 * Implements ILogger over System.Diagnostics.Trace, prefixing each message with the logger's name.
 * Where the entries end up depends on the configured trace listeners.
 */
using System.Diagnostics;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// A named logger writing its entries to System.Diagnostics.Trace.
    /// </summary>
    public class Logger : ILogger
    {
        public Logger(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void LogInfo(string message)
        {
            // The message is passed as an argument, not as the format string, so any braces in it
            // are written as they are.
            Trace.TraceInformation("{0}: {1}", Name, message);
        }

        public void LogWarn(string message)
        {
            Trace.TraceWarning("{0}: {1}", Name, message);
        }

        public void LogError(string message)
        {
            Trace.TraceError("{0}: {1}", Name, message);
        }
    }
}

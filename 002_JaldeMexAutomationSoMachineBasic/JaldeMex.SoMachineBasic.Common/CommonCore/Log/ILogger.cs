/*
 * Contract for a logger that carries a name and writes messages at info, warning and error levels.
 */
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// A named logger.
    /// </summary>
    public interface ILogger
    {
        string Name { get; }

        void LogInfo(string message);

        void LogWarn(string message);

        void LogError(string message);
    }
}

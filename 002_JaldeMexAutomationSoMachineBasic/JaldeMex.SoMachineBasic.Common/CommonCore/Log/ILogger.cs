namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// A named logger.
    /// </summary>
    public interface ILogger
    {
        string Name { get; }

        void LogWarn(string message);

        void LogError(string message);
    }
}

using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// Hands out one named logger per name.
    /// </summary>
    public static class LoggerManager
    {
        private static readonly Dictionary<string, Logger> Loggers = new Dictionary<string, Logger>();

        public static Logger Get(string name)
        {
            lock (Loggers)
            {
                Logger logger;
                if (!Loggers.TryGetValue(name, out logger))
                {
                    logger = new Logger(name);
                    Loggers.Add(name, logger);
                }

                return logger;
            }
        }

        /// <summary>
        /// Gets the logger named after the given type.
        /// </summary>
        public static ILogger Get<T>()
        {
            return Get(typeof(T).Name);
        }
    }
}

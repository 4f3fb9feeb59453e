using System.Collections.Generic;

namespace Velneto.RISr2.Lib.LogWriter
{
    /// <summary>
    /// Hands out log4net loggers, one per name, cached for the life of the process.
    /// </summary>
    public static class LogManager
    {
        private static readonly Dictionary<string, log4net.ILog> loggers = new Dictionary<string, log4net.ILog>();

        public static log4net.ILog GetCachedLogger(string name)
        {
            lock (loggers)
            {
                log4net.ILog logger;
                if (!loggers.TryGetValue(name, out logger))
                {
                    logger = log4net.LogManager.GetLogger(name);
                    loggers.Add(name, logger);
                }
                return logger;
            }
        }
    }
}

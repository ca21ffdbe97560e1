using System;
using System.IO;
using LantedorPlugin.Enums;
using NLog;

namespace LantedorPlugin
{
    /// <summary>
    /// The plug-in's start, the class the host program calls. It holds the plug-in's log, configured by the
    /// NLog.config shipped beside LantedorPlugin.dll.
    /// </summary>
    public class LantedorVideo
    {
        /// <summary>
        /// The plug-in's logger; it has a log factory of its own, so the host's NLog set-up is left alone.
        /// </summary>
        public static readonly Logger Log = CreateLog();

        /// <summary>
        /// Logs an exception as an error.
        /// </summary>
        public static void WriteToLog(Exception ex)
        {
            Log.Error(ex, ex.Message);
        }

        /// <summary>
        /// Logs a message at the level its type names.
        /// </summary>
        public static void WriteToLog(string message, LogTypes logType)
        {
            switch (logType)
            {
                case LogTypes.Error:
                    Log.Error(message);
                    break;
                case LogTypes.Info:
                    Log.Info(message);
                    break;
                default:
                    Log.Debug(message);
                    break;
            }
        }

        private static Logger CreateLog()
        {
            // CodeBase is where the plug-in was loaded from, also when it runs from a shadow copy.
            string folder = Path.GetDirectoryName(new Uri(typeof(LantedorVideo).Assembly.CodeBase).LocalPath);
            var factory = new LogFactory();
            factory.Setup().LoadConfigurationFromFile(Path.Combine(folder, "NLog.config"));
            return factory.GetLogger(typeof(LantedorVideo).FullName);
        }
    }
}

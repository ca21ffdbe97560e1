/*
 * Runs as a helper process that takes four arguments: domain id, parent process id, event name and
 * assembly path. It sets up the service domain bridge through BridgeController and signals the
 * parent through a named event. It then polls until the parent exits. Unhandled exceptions are
 * logged with the domain id and produce a memory dump, so the logger and dump manager are set
 * before the handler is attached.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Text;
using Lantedor.Configuration;
using Lantedor.Configuration.Settings.Sections;
using Lantedor.ServiceModel.Interop;
using Lantedor.Diagnostic.Dump;
using Lantedor.Diagnostics.Logging;
using Lantedor.Threading;

namespace Lantedor.ServiceModel.Host
{
    internal class Program
    {
        /// <summary>
        /// The configuration filename.
        /// </summary>
        private const string ConfigurationFilename = "GeneralSettings";

        /// <summary>
        /// Holds a logger used to log trace messages
        /// </summary>
        private static ILogger s_logger;
        private static string s_serviceDomainId;
        private static MemoryDumpManager s_memoryDumpManager;


        private static int Main(string[] args)
        {
            s_logger = GlobalLogManager.GetClassLogger(typeof(Program));

            var errorHandlingSettings = GlobalConfigurationManager.GetConfigurationSection<ErrorHandlingSection>(ConfigurationFilename);
            s_memoryDumpManager = new MemoryDumpManager(errorHandlingSettings);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            s_logger.TraceInformation("Service model host start{0}{1}", Environment.NewLine, EnumArgs(args));

            // Any other count, including no arguments, is logged and ends with exit code -1.
            if (args.Length == 4)
            {
                try
                {
                    string serviceDomainId = args[0];
                    // int.Parse throws on a non-numeric id, and the catch below turns that into
                    // exit code -1.
                    int mainProcessId = int.Parse(args[1]);
                    string eventId = args[2];
                    string assemblyPath = args[3];
                    s_serviceDomainId = serviceDomainId;

                    int currentProcessId = Process.GetCurrentProcess().Id;
                    // The third argument serves both as the pipe name given to the bridge and as
                    // the name of the ready event opened below.
                    BridgeController.RegisterBridge(serviceDomainId, assemblyPath, eventId, mainProcessId);

                    // Throws if the parent has already exited, which lands in the catch below and
                    // ends with exit code -1.
                    Process mainProcess = Process.GetProcessById(mainProcessId);

                    using (var serviceDomainReadyEvent = new ManualResetNamedEvent(false, eventId, true))
                    {
                        s_logger.TraceInformation("Advising main process({0}) that we (pid:{1}) are ready.", mainProcessId, currentProcessId);

                        // The event is set only after the bridge registration call has returned.
                        serviceDomainReadyEvent.Set();

                        s_logger.TraceInformation("Advise from ({0}) to ({1}) done. Waiting for exit.", currentProcessId, mainProcessId);

                        // WaitForExit() returns at once under Mono for a process that is not a child.
                        while (!mainProcess.HasExited)
                        {
                            // Polling every 200 ms means the helper may outlive its parent by up
                            // to about that long.
                            System.Threading.Thread.Sleep(200);
                        }
                        AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
                    }

                    // Environment.Exit ends the process with code 0 and does not return to Main.
                    Environment.Exit(0);
                }
                catch (Exception ex)
                {
                    s_logger.TraceError(ex.ToString());
                    return -1;
                }
            }
            else
            {
                s_logger.TraceError("Invalid start parameters");
                return -1;
            }

            s_logger.Dispose();
            return 0;
        }

        private static string EnumArgs(string[] args)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
            {
                // For args {"a", "b"} this yields a tab, "Arg0: a", a newline, then a tab, "Arg1:
                // b", a newline; an empty array gives an empty string.
                sb.AppendFormat("\tArg{0}: {1}{2}", i, args[i], Environment.NewLine);
            }
            return sb.ToString();
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; in that case ex is null and the second
            // message is logged.
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                s_logger.TraceFatal(ex, "UnhandledException ServiceDomain '{0}'.", s_serviceDomainId);
            }
            else
            {
                s_logger.TraceFatal("UnhandledException ServiceDomain '{0}': [No Exception]", s_serviceDomainId);
            }

            // The dump is requested even when ex is null.
            s_memoryDumpManager.CreateDump(Process.GetCurrentProcess(), ex);
        }


    }
}

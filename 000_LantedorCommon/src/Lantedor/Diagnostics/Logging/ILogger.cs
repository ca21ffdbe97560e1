/*
 * Declares the logging contract: debug, information, performance, warning, error and fatal
 * entries, some taking an exception, some a composite format string with arguments. Being
 * IDisposable, a logger is released by whoever holds it.
 */
using System;

namespace Lantedor.Diagnostics.Logging
{
    /// <summary>
    /// Writes trace entries of one class or instance.
    /// </summary>
    public interface ILogger : IDisposable
    {
        /// <summary>
        /// Lets callers test before building costly information or performance messages; the
        /// console logger always answers true.
        /// </summary>
        bool IsInformationEnabled { get; }

        bool IsPerformanceEnabled { get; }

        void TraceDebug(string message);

        void TraceInformation(string format, params object[] args);

        void TraceInformation(Exception exception, string message);

        void TracePerformance(string format, params object[] args);

        void TraceWarning(string message);

        void TraceWarning(Exception exception, string message);

        void TraceWarning(Exception exception, string format, params object[] args);

        void TraceError(string format, params object[] args);

        void TraceFatal(string format, params object[] args);

        void TraceFatal(Exception exception, string format, params object[] args);
    }
}

/*
 * Creates loggers that write each entry as one line on standard error: local time to the
 * millisecond, a level tag, the logger's name and the message. Class loggers are named by the
 * type's full name. Instance loggers append '#' and the instance's hash code, so objects of one
 * type can be told apart. Every logger reports information and performance tracing as enabled.
 * Disposing one only flushes the shared error stream, so other loggers keep writing.
 */
using System;

namespace Lantedor.Diagnostics.Logging
{
    /// <summary>
    /// Hands out the loggers of the program. Entries go to the standard error stream, one line each,
    /// so that a person running the program reads them on the console or redirects them to a file.
    /// </summary>
    public static class GlobalLogManager
    {
        public static ILogger GetClassLogger(Type type)
        {
            return new ConsoleLogger(type.FullName);
        }

        public static ILogger CreateInstanceLogger(object instance)
        {
            // Hash codes can repeat between objects, so the suffix does not always pick out a
            // single instance.
            return new ConsoleLogger(instance.GetType().FullName + "#" + instance.GetHashCode());
        }

        private sealed class ConsoleLogger : ILogger
        {
            private readonly string m_name;

            public ConsoleLogger(string name)
            {
                m_name = name;
            }

            public bool IsInformationEnabled
            {
                get { return true; }
            }

            public bool IsPerformanceEnabled
            {
                get { return true; }
            }

            public void TraceDebug(string message)
            {
                Write("DEBUG", null, message);
            }

            public void TraceInformation(string format, params object[] args)
            {
                Write("INFO", null, Format(format, args));
            }

            public void TraceInformation(Exception exception, string message)
            {
                Write("INFO", exception, message);
            }

            public void TracePerformance(string format, params object[] args)
            {
                Write("PERF", null, Format(format, args));
            }

            public void TraceWarning(string message)
            {
                Write("WARN", null, message);
            }

            public void TraceWarning(Exception exception, string message)
            {
                Write("WARN", exception, message);
            }

            public void TraceWarning(Exception exception, string format, params object[] args)
            {
                Write("WARN", exception, Format(format, args));
            }

            public void TraceError(string format, params object[] args)
            {
                Write("ERROR", null, Format(format, args));
            }

            public void TraceFatal(string format, params object[] args)
            {
                Write("FATAL", null, Format(format, args));
            }

            public void TraceFatal(Exception exception, string format, params object[] args)
            {
                Write("FATAL", exception, Format(format, args));
            }

            public void Dispose()
            {
                // Only flushes, since the logger holds nothing of its own to free.
                Console.Error.Flush();
            }

            /// <summary>
            /// A message without arguments is written as it is, since it may hold braces.
            /// </summary>
            private static string Format(string format, object[] args)
            {
                // A null or empty argument array skips string.Format entirely; with arguments, the
                // format "{0} ms" and the value 12 give "12 ms".
                return args == null || args.Length == 0 ? format : string.Format(format, args);
            }

            private void Write(string level, Exception exception, string message)
            {
                // DateTime.Now makes the stamp local time; after the stamp, a warning from the
                // class logger of EventHandlerExtensions reads "WARN
                // Lantedor.EventHandlerExtensions: An event handler failed."
                string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, level, m_name, message);
                if (exception != null)
                {
                    // The exception's text goes on the following lines, so an entry that carries
                    // an exception spans more than one line.
                    line += Environment.NewLine + exception;
                }
                Console.Error.WriteLine(line);
            }
        }
    }
}

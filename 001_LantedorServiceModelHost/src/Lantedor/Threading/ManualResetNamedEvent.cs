using System;
using System.IO;
using System.Threading;

namespace Lantedor.Threading
{
    /// <summary>
    /// A manual-reset event that processes share by name. Its state is a marker file named after the
    /// event in the temporary folder, since a named wait handle is not shared between processes on
    /// every runtime.
    /// </summary>
    public sealed class ManualResetNamedEvent : IDisposable
    {
        private const int PollIntervalMilliseconds = 20;

        private readonly string m_path;
        private bool m_setHere;

        /// <param name="initialState">true to set the event at once.</param>
        /// <param name="name">The name that the processes share.</param>
        /// <param name="allowEveryone">Whether other users may open the event: the marker file lies in
        /// the temporary folder, which the user's processes share.</param>
        public ManualResetNamedEvent(bool initialState, string name, bool allowEveryone)
        {
            string folder = Path.Combine(Path.GetTempPath(), "Lantedor.NamedEvents");
            Directory.CreateDirectory(folder);
            m_path = Path.Combine(folder, name);
            if (initialState)
            {
                Set();
            }
        }

        public void Set()
        {
            File.WriteAllText(m_path, string.Empty);
            m_setHere = true;
        }

        /// <summary>
        /// Waits until the event is set, or the time is up (Timeout.Infinite waits for ever).
        /// </summary>
        /// <returns>true when the event was set.</returns>
        public bool WaitOne(int millisecondsTimeout)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
            while (!File.Exists(m_path))
            {
                if (millisecondsTimeout != Timeout.Infinite && DateTime.UtcNow >= end)
                {
                    return false;
                }
                Thread.Sleep(PollIntervalMilliseconds);
            }
            return true;
        }

        /// <summary>
        /// The side that set the event takes its mark away when it is done with it.
        /// </summary>
        public void Dispose()
        {
            if (m_setHere)
            {
                File.Delete(m_path);
            }
        }
    }
}

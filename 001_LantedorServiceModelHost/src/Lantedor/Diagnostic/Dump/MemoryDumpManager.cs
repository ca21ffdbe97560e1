using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Lantedor.Configuration.Settings.Sections;

namespace Lantedor.Diagnostic.Dump
{
    /// <summary>
    /// Writes a dump of a failing process as its settings ask. A memory image can't be had on every
    /// runtime, so the dump is a text file of what can: the process, the time and the exception.
    /// </summary>
    public class MemoryDumpManager
    {
        private readonly ErrorHandlingSection m_settings;

        public MemoryDumpManager(ErrorHandlingSection settings)
        {
            m_settings = settings;
        }

        public void CreateDump(Process process, Exception exception)
        {
            if (!m_settings.CreateDumpOnCrash)
            {
                return;
            }

            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_settings.DumpFolder);
            Directory.CreateDirectory(folder);
            DateTime now = DateTime.Now;
            string path = Path.Combine(folder, string.Format("{0}_{1}_{2:yyyyMMdd_HHmmss}.dmp.txt", process.ProcessName, process.Id, now));

            var text = new StringBuilder();
            text.AppendLine("Process: " + process.ProcessName + " (" + process.Id + ")");
            text.AppendLine("Time: " + now.ToString("o"));
            text.AppendLine("Exception: " + (exception != null ? exception.ToString() : "[No Exception]"));
            File.WriteAllText(path, text.ToString());
        }
    }
}

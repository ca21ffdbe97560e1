/*
 * Carries the path of a deleted file; only the constructor can set the path.
 */
using System;

namespace Lantedor.Archiver.Common.EventArgs
{
    public class FileDeletedEventArgs : System.EventArgs
    {
        public string Path { get; private set; }

        public FileDeletedEventArgs(string filePath)
        {
            Path = filePath;
        }
    }
}

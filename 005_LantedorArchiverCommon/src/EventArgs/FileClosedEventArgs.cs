/*
 * Carries a closed file's number, its source number and its path to FileClosed handlers; all three
 * properties can still be set after construction.
 */
using System;

namespace Lantedor.Archiver.Common.EventArgs
{
    public class FileClosedEventArgs : System.EventArgs
    {
        public int FileNo { get; set;}

        public string Path { get; set; }

        public int SourceNo { get; set; }

        public FileClosedEventArgs(int fileNo, int sourceNo, string path)
        {
            FileNo = fileNo;
            SourceNo = sourceNo;
            Path = path;
        }
    }
}

using System;
using Lantedor.Archiver.Common.EventArgs;
using System.Threading;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// Process-wide events for file closing and file deletion, raised with a null sender.
    /// </summary>
    public static class GlobalArchiverEvents
    {
        public static event EventHandler<FileClosedEventArgs> FileClosed;

        public static event EventHandler<FileDeletedEventArgs> FileDeleted;

        /// <summary>
        /// The raise is queued on the thread pool, so the caller returns before handlers run; the
        /// event field is read when the work item runs, not when it is queued.
        /// </summary>
        public static void OnFileClosed(FileClosedEventArgs e)
        {
            //Raise the event asynchronously
            ThreadPool.QueueUserWorkItem(_ => FileClosed.RaiseWithExceptionHandling(null, e));
        }

        public static void OnFileDeleted(FileDeletedEventArgs e)
        {
            //Raise the event asynchronously
            ThreadPool.QueueUserWorkItem(_ => FileDeleted.RaiseWithExceptionHandling(null, e));
        }
    }
}

/*
 * Connects as a client to a local named pipe and, on its own background thread, repeatedly asks a
 * deserializer to read one item, raising DataReceived for each item read. The thread starts in the
 * constructor but polls every 100 ms until Initialize has supplied the deserializer. A read
 * failure closes the pipe and raises FatalError once, after which nothing more is received.
 * Dispose sets the disposed flag, aborts the thread and closes the pipe.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Lantedor.Diagnostics.Logging;

namespace Lantedor.Media.IPC
{
    /// <summary>
    /// Reads the data synchronously on the data reception thread.
    /// </summary>
    /// <typeparam name="T">Type of data transmitted</typeparam>
    internal class SyncDataReceiver<T> : IInterProcessDataReceiver<T>
    {
        #region Private fields

        private readonly ILogger m_logger;
        private readonly Thread m_processingThread;

        private BinaryReader m_binaryReader;
        private NamedPipeClientStream m_clientStream;
        private IDeserializerFromNamedPipe<T> m_deserializer;
        private bool m_isDisposed;
        /// <summary>
        /// Volatile because Initialize sets it on the caller's thread while the receiving thread
        /// polls it.
        /// </summary>
        private volatile bool m_isInitialized;

        #endregion

        #region Public events

        /// <summary>
        /// Occurs when a frame is received.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs<T>> DataReceived;

        public event EventHandler<EventArgs> FatalError;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the SyncDataReceiver class.
        /// </summary>
        /// <param name="pipeName">Name of the named pipe.</param>
        public SyncDataReceiver(string pipeName)
        {
            // Opens a read-only client end; the server name "." means the local machine, so the
            // sending process must create a pipe with the same name.
            m_clientStream = new NamedPipeClientStream(".", pipeName, PipeDirection.In);

            // a reader is used as the entire message will be written and read.
            // a Stream is only adequate for byte arrays with header.
            m_binaryReader = new BinaryReader(m_clientStream);
            m_logger = GlobalLogManager.CreateInstanceLogger(this);

            // The thread is started here rather than in Initialize, so Connect can already block
            // waiting for the sender before any deserializer is supplied.
            m_processingThread = new Thread(ReceivingThread) { IsBackground = true, Name = "OOP SyncDataReceiver - ProcessingThread - " + pipeName, Priority = ThreadPriority.Normal };
            m_processingThread.Start();
        }

        #endregion


        #region IDisposable

        public void Dispose()
        {
            if (m_isDisposed == false)
            {
                try
                {
                    m_logger.TraceInformation("Disposing the SyncDataReceiver");
                    // Set before the abort, so the receiving loop ends on its own if it reaches
                    // its next check first.
                    m_isDisposed = true;
                    try
                    {
                        // Raises ThreadAbortException inside ReceivingThread, where the outer
                        // handler logs it and the thread ends.
                        m_processingThread.Abort();
                    }
                    catch (Exception ex)
                    {
                        m_logger.TraceWarning(ex, "Exception while trying to abort the processing thread in the SyncDataReceiver");
                    }

                    CloseNamedPipe();

                    m_logger.Dispose();
                }
                catch (Exception ex)
                {
                    m_logger.TraceWarning(ex, "Exception while trying to dispose the SyncDataReceiver");
                }
            }

            GC.SuppressFinalize(this);
        }

        #endregion

        #region IInterProcessDataReceiver<T> Members

        public void Initialize(IDeserializerFromNamedPipe<T> deserializer)
        {
            m_deserializer = deserializer;
            m_isInitialized = true;
        }

        #endregion

        /// <summary>
        /// Closes the reader, then the stream, and nulls both, so a later call, such as from
        /// Dispose after the receiving thread's error path, does nothing.
        /// </summary>
        private void CloseNamedPipe()
        {
            if (m_binaryReader != null)
            {
                m_binaryReader.Close();
                m_binaryReader.Dispose();
                m_binaryReader = null;
            }

            if (m_clientStream != null)
            {
                m_clientStream.Close();
                m_clientStream.Dispose();
                m_clientStream = null;
            }
        }

        /// <summary>
        /// Invokes the DataReceived event
        /// </summary>
        /// <param name="e"><see cref="DataReceivedEventArgs{T}"/></param>
        private void InvokeEncodedDataReceived(DataReceivedEventArgs<T> e)
        {
            EventHandler<DataReceivedEventArgs<T>> handler = DataReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void InvokeFatalErrorOccured()
        {
            EventHandler<EventArgs> handler = FatalError;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Receives compressed image frames from a named pipe.
        /// </summary>
        private void ReceivingThread()
        {
            try
            {
                // Blocks until the sending process has created the server end; a failure here only
                // reaches the last handler, which logs it without raising FatalError.
                m_clientStream.Connect();
                m_logger.TraceInformation("EncodedFramesReceiver succfessully connected");
                try
                {
                    // Items written by the sender during this wait stay in the pipe and are read
                    // once Initialize has run.
                    while (m_deserializer == null || m_isInitialized == false)
                    {
                        Thread.Sleep(100);
                    }

                    while (!m_isDisposed)
                    {
                        // A lost connection ends the loop quietly, and the thread returns without
                        // raising FatalError.
                        if (!m_clientStream.IsConnected)
                        {
                            m_logger.TraceWarning("Lost connection.");
                            break;
                        }

                        // Blocks until the deserializer has read one whole item; a null result is
                        // logged as a bad item and skipped after a 100 ms pause.
                        T sample = m_deserializer.DeserializeFromNamedPipe(m_binaryReader);

                        if (sample != null)
                        {
                            InvokeEncodedDataReceived(new DataReceivedEventArgs<T>(sample));
                        }
                        else
                        {
                            m_logger.TraceInformation("Frame was not read correctly from the named pipe. Skipping.");
                            Thread.Sleep(100);
                        }
                    }
                }
                catch (Exception ex) when (!m_isDisposed)
                {
                    // Catches exceptions from reads and also from DataReceived handlers, because
                    // the handlers run on this thread. Once Dispose has begun, its abort and the
                    // pipe it closes go to the handlers below and raise no FatalError.
                    m_logger.TraceWarning(ex, "Error occured while receiving data. Named pipe will be closed");
                    CloseNamedPipe();
                    InvokeFatalErrorOccured();
                }
            }
            catch (ThreadAbortException)
            {
                m_logger.TraceWarning("Receiving thread aborted. Stopping encoded frames reception.");
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Exception occured while connecting the client stream to the host process.");
            }
        }

    }
}

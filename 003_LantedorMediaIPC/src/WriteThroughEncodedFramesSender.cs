/*
 * Creates a single-instance, outbound, byte-mode named pipe server with write-through on a
 * thread-pool thread and waits there for one client to connect. SendData refuses work and returns
 * false until that setup has created the writer. After that, it serializes each item straight to
 * the pipe and flushes it. Errors are swallowed and reported only through the false result.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace Lantedor.Media.IPC
{
    /// <summary>
    /// Sends compressed image frame over a named pipe with write through.
    /// </summary>
    internal class WriteThroughEncodedFramesSender : IInterProcessDataSender
    {
        #region Private fields

        private NamedPipeServerStream m_serverStream;
        private bool m_isDisposed;
        /// <summary>
        /// Written by the thread-pool setup and read by SendData on the caller's thread.
        /// </summary>
        private bool m_isReadyToSend;
        private BinaryWriter m_binaryWriter;

        #endregion

        #region IInterProcessDataSender Members
        /// <summary>
        /// Gets or sets the throttling threshold.
        /// </summary>
        /// <value>The throttling threshold.</value>
        public int ThrottlingThreshold { private get; set; }

        /// <summary>
        /// Sends the data over the interprocess coordinator.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns>True if the data were sent, false otherwise</returns>
        public bool SendData(ISerializableToNamedPipe buffer)
        {
            if (!m_isReadyToSend)
            {
                // If the writer is still initializing
                return false;
            }

            try
            {
                if (m_binaryWriter != null)
                {
                    buffer.SerializeToNamedPipe(m_binaryWriter);
                    // Pushes each item through to the pipe before reporting success.
                    m_binaryWriter.Flush();
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Gets the current pending item count.
        /// </summary>
        /// <value>The current pending item count.</value>
        /// <remarks>This property should be typically used only for testing.</remarks>
        public int PendingItemCount { get; private set; }

        public void Reset()
        {
        }

        #endregion



        #region Construction

        /// <summary>
        /// Initializes a new instance of the WriteThroughEncodedFramesSender class.
        /// </summary>
        /// <param name="pipeName">Name of the named pipe.</param>
        public WriteThroughEncodedFramesSender(string pipeName)
        {
            // Runs on the thread pool so the constructor returns at once, while WaitForConnection
            // blocks until the receiving process connects.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    // A maximum of one server instance means that creating a second server with
                    // the same name fails while this one exists.
                    m_serverStream = new NamedPipeServerStream(pipeName, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.WriteThrough);
                    // A Dispose that ran before the pipe existed is done again for it.
                    if (m_isDisposed)
                    {
                        Dispose();
                        return;
                    }
                    m_serverStream.WaitForConnection();
                }
                catch (Exception)
                {
                    m_isReadyToSend = false;
                }

                try
                {
                    // If the server stream could not be created, it is still null here, so the
                    // writer constructor throws and the sender stays not ready.
                    m_binaryWriter = new BinaryWriter(m_serverStream);
                    m_isReadyToSend = true;
                }
                catch (Exception)
                {
                    m_isReadyToSend = false;
                }
            });
        }

        #endregion

        /// <summary>
        /// Each resource is nulled after release, so SendData afterwards finds no writer and
        /// returns false, and a repeated Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            m_isDisposed = true;
            if (m_serverStream != null)
            {
                m_serverStream.Close();
                m_serverStream.Dispose();
                m_serverStream = null;
            }

            if (m_binaryWriter != null)
            {
                m_binaryWriter.Close();
                m_binaryWriter.Dispose();
                m_binaryWriter = null;
            }

            GC.SuppressFinalize(this);
        }
    }
}

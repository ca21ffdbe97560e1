/*
 * Connects as a client to a local write-through named pipe and, on a background thread started by
 * the constructor, reads items one after another through the deserializer, raising DataReceived
 * for each. It waits for Initialize to set the deserializer before it connects. Any failure
 * closes the pipe and raises FatalError. Dispose aborts the thread and closes the pipe.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace Lantedor.Media.IPC
{
    /// <summary>
    /// Receives compressed image frames from a named pipe.
    /// </summary>
    internal class WriteThroughEncodedFramesReceiver<T> : IInterProcessDataReceiver<T>
    {
        #region Private fields

        private BinaryReader m_binaryReader;
        private NamedPipeClientStream m_clientStream;
        private volatile IDeserializerFromNamedPipe<T> m_deserializer;
        private Thread m_processingThread;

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
        /// Initializes a new instance of the WriteThroughEncodedFramesReceiver class.
        /// </summary>
        /// <param name="pipeName">Name of the named pipe.</param>
        public WriteThroughEncodedFramesReceiver(string pipeName)
        {
            m_clientStream = new NamedPipeClientStream(".", pipeName, PipeDirection.In, PipeOptions.WriteThrough);

            // a reader is used as the entire message will be written and read.
            // a Stream is only adequate for byte arrays with header.
            m_binaryReader = new BinaryReader(m_clientStream);
            m_processingThread = new Thread(ReceivingThread) { IsBackground = true, Name = "OOP WriteThroughEncodedFramesReceiver - " + pipeName };
            m_processingThread.Start();
        }

        #endregion

        #region IInterProcessDataReceiver<EncodedFrame> Members

        /// <summary>
        /// Aborting raises ThreadAbortException in ReceivingThread, whose empty handler ends the
        /// thread without raising FatalError; nulling the field makes a second Dispose skip the
        /// abort.
        /// </summary>
        public void Dispose()
        {
            if (m_processingThread != null)
            {
                m_processingThread.Abort();
                m_processingThread = null;
            }
            CloseNamedPipe();
        }

        /// <summary>
        /// The receiving thread polls this field until it is set, then connects.
        /// </summary>
        public void Initialize(IDeserializerFromNamedPipe<T> deserializer)
        {
            m_deserializer = deserializer;
        }

        #endregion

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

        private void InvokeFatalError()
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
                // Waits, polling every 100 ms, until Initialize has supplied the deserializer.
                while (m_deserializer == null)
                {
                    Thread.Sleep(100);
                }

                m_clientStream.Connect();

                // Runs until a read, a handler or the connection throws; every result, including
                // null, is raised as an event.
                while (true)
                {
                    T frame = m_deserializer.DeserializeFromNamedPipe(m_binaryReader);
                    InvokeEncodedDataReceived(new DataReceivedEventArgs<T>(frame));
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Reached on a failed read, a broken pipe, or an exception thrown by a
                // DataReceived handler, since handlers run on this thread.
                CloseNamedPipe();
                InvokeFatalError();
            }
        }
    }
}

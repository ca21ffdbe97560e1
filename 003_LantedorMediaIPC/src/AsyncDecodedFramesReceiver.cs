/*
 * Runs the server end of a single-instance named pipe: it waits asynchronously for one client,
 * then keeps one read pending at a time and raises a frame-request event each time bytes arrive.
 * The connection callback decides, once per connection, whether incoming data is a bare 1-byte
 * request or an 8-byte tick count turned into a DateTime. It stores that choice in
 * m_readBytesDelegate for the read loop to call. Setting IsReadyToRender writes one status byte
 * back to the client. A reader-writer lock lets writes and read re-arming overlap, while Dispose
 * takes the write lock so it closes the stream only when none of them is mid-call.
 */
namespace Lantedor.Media.IPC
{
    using Lantedor.Diagnostics.Logging;
    using System;
    using System.IO.Pipes;
    using System.Threading;

    /// <summary>
    /// PipeReceiver receives frames asynchonously from a named pipe and asks asynchonously the sender to render the next frame
    /// </summary>
    public class AsyncDecodedFramesReceiver : IRenderingCoordinator
    {
        /// <summary>
        /// Shared receive buffer reused by every read; its length equals m_receiveSize, so each
        /// read asks for one whole request message.
        /// </summary>
        readonly byte[] m_latestReceivedBytes;
        /// <summary>
        /// The initializer value 1 is always replaced in the constructor.
        /// </summary>
        readonly int m_receiveSize = 1;
        readonly ILogger m_logger;
        readonly ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim();
        /// <summary>
        /// Status bytes sent to the client; the sender treats exactly 1 as ready and any other
        /// value as not ready.
        /// </summary>
        readonly byte[] m_nextFrameNotReadyToRender = new byte[] { 0 };
        readonly byte[] m_nextFrameReadyToRender = new byte[] { 1 };
        readonly NamedPipeServerStream m_serverStream;

        /// <summary>
        /// Set by Dispose while it holds the write lock; the setter and the read callback check
        /// it under the read lock.
        /// </summary>
        bool m_isDisposed;

        /// <summary>
        /// The value last given to the IsReadyToRender setter.
        /// </summary>
        bool m_isReadyToRender;

        /// <summary>
        /// <see cref="IRenderingCoordinator.IsReadyToRender"/>
        /// </summary>
        public bool IsReadyToRender
        {
            get { return m_isReadyToRender; }
            set
            {
                // A read lock, not a write lock: setters and read callbacks may overlap each
                // other, but Dispose's write lock waits until this call leaves before closing the
                // stream.
                m_lock.EnterReadLock();
                try
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AsyncDecodedFramesReceiver");
                    }

                    m_isReadyToRender = value;

                    // True sends 1 and false sends 0; the write completes in OnWriteFinished, and
                    // the two arrays are never changed, so overlapping writes send the same
                    // content. Without a stream, when its setup failed, the value is dropped.
                    m_serverStream?.BeginWrite(value ? m_nextFrameReadyToRender : m_nextFrameNotReadyToRender, 0, 1,
                        OnWriteFinished, m_serverStream);

                    m_serverStream?.Flush();
                }
                finally
                {
                    m_lock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// <see cref="IRenderingCoordinator.IsFatalErrorOccurred"/>
        /// </summary>
        public bool IsFatalErrorOccurred { get; set; }

        /// <summary>
        /// <see cref="IRenderingCoordinator.RenderNextFrameNeeded"/>
        /// </summary>
        public event EventHandler RenderNextFrameNeeded;
        
        /// <summary>
        /// <see cref="IRenderingCoordinator.RenderNextFrameNeededWithTime"/>
        /// </summary>
        public event EventHandler<FrameTimeEventArgs> RenderNextFrameNeededWithTime;
        
        /// <summary>
        /// <see cref="IRenderingCoordinator.FatalErrorOccured"/>
        /// </summary>
        public event EventHandler FatalErrorOccured;

        readonly bool m_sendTimeWithFrameRender;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pipeName">Name of the server pipe</param>
        /// <param name="sendTimeWithFrameRender">Defines if we want to receive a time when a new frame
        /// needs to be rendered.</param>
        public AsyncDecodedFramesReceiver(string pipeName, bool sendTimeWithFrameRender) 
        {
            m_sendTimeWithFrameRender = sendTimeWithFrameRender;

            int receiveSize;
            // The size must match what the client writes per request: either the single byte 1, or
            // BitConverter.GetBytes of a long tick count.
            if (sendTimeWithFrameRender)
            {
                // A DateTime is 8 bytes
                receiveSize = 8;
            }
            else
            {
                // A simple message is 1 byte.
                receiveSize = 1;
            }

            m_receiveSize = receiveSize;
            m_latestReceivedBytes = new byte[receiveSize];

            m_logger = GlobalLogManager.CreateInstanceLogger(this);
            try
            {
                // Only one server instance, so a second client can't connect while this one holds
                // the pipe; Asynchronous is what lets BeginWaitForConnection and BeginRead run
                // overlapped.
                m_serverStream = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

                // Returns at once; OnClientConnected runs on a pool thread once the client
                // connects, and it starts the read loop.
                m_serverStream.BeginWaitForConnection(OnClientConnected, m_serverStream);
            }
            catch (Exception ex)
            {
                // The constructor returns normally even when no connection wait was started; the
                // fatal flag tells the caller, since no handler can be attached yet.
                m_logger.TraceWarning(ex, "Error while trying to setup the named pipe");
                IsFatalErrorOccurred = true;
            }
        }
        
        /// <summary>
        /// <see cref="IRenderingCoordinator"/>
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    // Waits for any setter or read re-arm holding the read lock, so the stream
                    // isn't closed under them.
                    m_lock.EnterWriteLock();
                    try
                    {
                        if (m_serverStream != null)
                        {
                            try
                            {
                                m_serverStream.Close();
                                m_serverStream.Dispose();
                            }
                            catch (Exception ex)
                            {
                                m_logger.TraceWarning(ex, "Error while disposing the server stream.");
                            }
                        }
                    }
                    finally
                    {
                        // Set under the lock, so a read callback let in next sees it.
                        m_isDisposed = true;
                        m_lock.ExitWriteLock();
                    }

                    try
                    {
                        m_lock.Dispose();
                    }
                    catch (SynchronizationLockException)
                    {
                        // A read callback still waits for the lock; it is left to the collector.
                    }

                    m_logger.TraceInformation("Disposed");
                    m_logger.Dispose();
                }

                m_isDisposed = true;
            }
        }

        void OnClientConnected(IAsyncResult ar)
        {
            NamedPipeServerStream stream;
            try
            {
                stream = ar.AsyncState as NamedPipeServerStream;
                if (stream != null)
                {
                    // EndWaitForConnection rethrows any failure of the wait; the catch then logs
                    // it and no read loop starts.
                    stream.EndWaitForConnection(ar);
                    m_lock.EnterReadLock();
                    try
                    {
                        if (stream.IsConnected)
                        {
                            // Example: a sender call with DateTime.MinValue sends eight zero
                            // bytes, BitConverter.ToInt64 gives ticks 0, and the event carries
                            // DateTime.MinValue again; both sides use the same machine's byte
                            // order.
                            if (m_sendTimeWithFrameRender)
                            {
                                m_readBytesDelegate = () =>
                                    {
                                        var ticks = BitConverter.ToInt64(m_latestReceivedBytes, 0);
                                        InvokeRenderNextFrameNeededWithTime(new FrameTimeEventArgs(new DateTime(ticks)));
                                    };
                            }
                            else
                            {
                                // In 1-byte mode the byte's value is ignored; any non-empty read
                                // counts as a request.
                                m_readBytesDelegate = InvokeRenderNextFrameNeeded;
                            }

                            // Only one read is outstanding at a time; each completion re-arms the
                            // next one in OnDataReceivedFromClient.
                            stream.BeginRead(m_latestReceivedBytes, 0, m_receiveSize, OnDataReceivedFromClient, stream);
                        }
                    }
                    finally
                    {
                        m_lock.ExitReadLock();
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Error while connecting the decoding pipe");
            }
        }

        void OnDataReceivedFromClient(IAsyncResult ar)
        {
            // Stays false if EndRead throws or reads nothing, which ends the read loop for good
            // and, unless Dispose caused it, raises the fatal error.
            bool isReadSuccessful = false;
            NamedPipeServerStream stream = ar.AsyncState as NamedPipeServerStream;
            if (stream == null)
            {
                return;
            }

            try
            {
                int numberOfBytesRead = stream.EndRead(ar);
                // Zero bytes means the client closed its end, or the pipe broke.
                isReadSuccessful = numberOfBytesRead > 0;
                if (isReadSuccessful)
                {
                    // Event handlers run here on the I/O callback thread before the next read is
                    // started, so a slow handler delays reading the next request.
                    m_readBytesDelegate();
                }
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Error while trying to receive");
            }
            finally
            {
                try
                {
                    // EnterReadLock sits inside the outer try, so a failure here or in BeginRead
                    // is logged instead of escaping the callback.
                    m_lock.EnterReadLock();
                    try
                    {
                        if (isReadSuccessful && stream.IsConnected)
                        {
                            stream.BeginRead(m_latestReceivedBytes, 0, m_receiveSize, OnDataReceivedFromClient, stream);
                        }
                    }
                    finally
                    {
                        m_lock.ExitReadLock();
                    }

                    // Raised outside the lock, so a handler may dispose this object.
                    if (!isReadSuccessful && !m_isDisposed)
                    {
                        IsFatalErrorOccurred = true;
                        InvokeFatalErrorOccured(EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    m_logger.TraceWarning(ex, "Exception enqueuing BeginRead.");
                }
            }
        }

        void OnWriteFinished(IAsyncResult ar)
        {
            try
            {
                NamedPipeServerStream stream = ar.AsyncState as NamedPipeServerStream;
                if (stream != null)
                {
                    // EndWrite surfaces any write failure; it is only logged, and the client gets
                    // no notice.
                    stream.EndWrite(ar);
                }
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Error in the write callback");            
            }
        }

        /// <summary>
        /// <see cref="IRenderingCoordinator"/>
        /// </summary>
        public void RenderNextFrame(DateTime frameTime)
        {
            // On the receiving side the request is this object's own event, as if it came from the pipe.
            InvokeRenderNextFrameNeededWithTime(new FrameTimeEventArgs(frameTime));
        }

        /// <summary>
        /// <see cref="IRenderingCoordinator"/>
        /// </summary>
        public void RenderNextFrame()
        {
            InvokeRenderNextFrameNeeded();
        }

        delegate void ReadBytesFromStream();
        ReadBytesFromStream m_readBytesDelegate;

        void InvokeRenderNextFrameNeeded()
        {
            // Copying the delegate first keeps an unsubscribe on another thread, between the null
            // check and the call, from causing a NullReferenceException.
            EventHandler handler = RenderNextFrameNeeded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void InvokeRenderNextFrameNeededWithTime(FrameTimeEventArgs e)
        {
            EventHandler<FrameTimeEventArgs> handler = RenderNextFrameNeededWithTime;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void InvokeFatalErrorOccured(EventArgs e)
        {
            EventHandler handler = FatalErrorOccured;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}

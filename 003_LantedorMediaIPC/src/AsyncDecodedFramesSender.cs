/*
 * Runs the client end of the pipe: the constructor connects synchronously and starts a loop that
 * keeps one 1-byte read pending, turning each received byte into the m_readyToRender flag.
 * RenderNextFrame sends a request only while that flag is set, and it clears the flag first, so
 * each ready signal from the server permits one request. The write delegate, chosen once in the
 * constructor, sends either a single byte or the frame time's 8-byte tick count. A reader-writer
 * lock lets read re-arms share the stream, while RenderNextFrame, one caller at a time, and
 * Dispose, before closing and clearing the stream, take its write lock.
 */
namespace Lantedor.Media.IPC
{
    using Lantedor.Diagnostics.Logging;
    using System;
    using System.IO.Pipes;
    using System.Threading;

    /// <summary>
    /// PipeSender sends frame asynchronously in a named pipe and ask asynchronously the receiver to render the next frame
    /// </summary>
    public class AsyncDecodedFramesSender : IRenderingCoordinator
    {
        /// <summary>
        /// The server's status messages are always one byte, whichever mode is chosen.
        /// </summary>
        const int ReceiveSize = 1;

        readonly byte[] m_latestReceivedBytes;
        readonly ILogger m_logger;
        readonly ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim();
        readonly SendNextFrameNeededToPipe m_sendNextFrameNeededToPipe;
        
        delegate void SendNextFrameNeededToPipe(DateTime frameTime);
        
        NamedPipeClientStream m_clientStream;
        bool m_isDisposed;
        /// <summary>
        /// Volatile because the read callback thread writes it while RenderNextFrame callers read
        /// and clear it on other threads; it starts false, so nothing is sent until the server's
        /// first 1 arrives.
        /// </summary>
        volatile bool m_readyToRender;

        /// <summary>
        /// Replaced on every send in time mode; in 1-byte mode it stays the single byte 1.
        /// </summary>
        byte[] m_renderNextFrameMessage = new byte[] { 1 };

        /// <summary>
        /// Receiver side decides when to render next frame
        /// </summary>
        /// <see cref="IRenderingCoordinator.IsReadyToRender"/>
        public bool IsReadyToRender
        {
            get
            {
                m_lock.EnterReadLock();
                try
                {
                    // A disconnected stream, or one nulled by Dispose, reports false whatever flag
                    // the server last sent.
                    if (m_clientStream == null || !m_clientStream.IsConnected)
                    {
                        return false;
                    }
                    else
                    {
                        return m_readyToRender;
                    }
                }
                finally
                {
                    m_lock.ExitReadLock();
                }
            }
            // The setter touches only the flag, with no lock and no pipe traffic; setting true
            // lets the next RenderNextFrame send without a server signal.
            set { m_readyToRender = value; }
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
        /// Constructor
        /// </summary>
        /// <param name="pipeName">Name of the server pipe</param>
        /// <param name="sendTimeWithFrameRender">Defines if we want to send a time when we want to 
        /// render a next frame. This way the decoded frmaes sender can know when to send a frame 
        /// accurately.</param>
        public AsyncDecodedFramesSender(string pipeName, bool sendTimeWithFrameRender) 
        {
            m_sendTimeWithFrameRender = sendTimeWithFrameRender;

            m_latestReceivedBytes = new byte[ReceiveSize];

            if (!m_sendTimeWithFrameRender)
            {
                // Writes the byte 1; the server in 1-byte mode ignores the value and just raises
                // its event.
                m_sendNextFrameNeededToPipe = time => m_clientStream.BeginWrite(m_renderNextFrameMessage, 0, 
                    ReceiveSize, OnServerWriteFinished, m_clientStream);
            }
            else
            {
                m_sendNextFrameNeededToPipe = time =>
                    {
                        // Example: DateTime.MinValue has 0 ticks, so eight zero bytes are written
                        // and the server rebuilds MinValue with BitConverter.ToInt64.
                        m_renderNextFrameMessage = BitConverter.GetBytes(time.Ticks);
                        m_clientStream.BeginWrite(m_renderNextFrameMessage, 0, sizeof(long), OnServerWriteFinished,
                            m_clientStream);
                    };
            }

            m_logger = GlobalLogManager.CreateInstanceLogger(this);

            try
            {
                // "." is the local machine; Asynchronous lets BeginRead and BeginWrite run
                // overlapped.
                m_clientStream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                // Connect without a timeout blocks the constructor until the server pipe exists
                // and accepts the connection.
                m_clientStream.Connect();
                // Starts the read loop that keeps m_readyToRender in step with the server's status
                // bytes.
                m_clientStream.BeginRead(m_latestReceivedBytes, 0, ReceiveSize, OnDataReceivedFromServer, m_clientStream);

                m_logger.TraceInformation("DecodedFramesSender succfessully connected");
            }
            catch (Exception ex)
            {
                // Failures are only logged; the object is still built, and IsReadyToRender then
                // reports false while the stream isn't connected.
                m_logger.TraceWarning(ex, "Error while setting up the client stream.");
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
                    try
                    {
                        // Taking the write lock waits for RenderNextFrame and read re-arms to
                        // leave before the stream is closed and nulled.
                        m_lock.EnterWriteLock();
                        if (m_clientStream != null)
                        {
                            m_clientStream.Close();
                            m_clientStream.Dispose();
                            // Nulling the field is what makes IsReadyToRender return false
                            // afterward.
                            m_clientStream = null;
                        }

                        m_logger.TraceInformation("Disposed");
                        m_logger.Dispose();
                    }
                    catch (Exception ex)
                    {
                        m_logger.TraceWarning(ex, "Exception while trying to dispose the DecodedframesSender");
                    }
                    finally
                    {
                        // Set while the lock is still held, so a RenderNextFrame waiting on the
                        // read lock sees it as soon as it gets in.
                        m_isDisposed = true;
                        m_lock.ExitWriteLock();
                    }
                }

                m_isDisposed = true;
            }
        }

        void OnDataReceivedFromServer(IAsyncResult ar)
        {
            // Starts true and turns false on an exception or at the end of the stream, which
            // stops the loop.
            bool isReadSuccessful = true;
            NamedPipeClientStream stream = ar.AsyncState as NamedPipeClientStream;
            if (stream == null)
            {
                return;
            }

            try
            {
                int numberOfBytesRead = stream.EndRead(ar);
                // A zero-byte read is the end of the stream: the server has gone.
                isReadSuccessful = numberOfBytesRead > 0;
                if (isReadSuccessful)
                {
                    // Only exactly 1 means ready; 0 or any other value clears the flag.
                    m_readyToRender = m_latestReceivedBytes[0] == 1;
                }
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Error while receiving from the client stream");
                isReadSuccessful = false;
            }
            finally
            {
                // The read lock keeps Dispose from closing the stream between the IsConnected
                // check and BeginRead.
                m_lock.EnterReadLock();
                try
                {
                    if (isReadSuccessful && stream.IsConnected)
                    {
                        stream.BeginRead(m_latestReceivedBytes, 0, ReceiveSize, OnDataReceivedFromServer, stream);
                    }                    
                }
                finally
                {
                    m_lock.ExitReadLock();
                }
            }
        }

        void OnServerWriteFinished(IAsyncResult ar)
        {
            try
            {
                NamedPipeClientStream stream = ar.AsyncState as NamedPipeClientStream;
                if (stream != null)
                {
                    // Write failures are only logged; RenderNextFrame has already cleared the
                    // flag, so nothing is resent.
                    stream.EndWrite(ar);
                }
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Error while writing on the client stream.");
            }
        }

        /// <summary>
        /// <see cref="IRenderingCoordinator"/>
        /// </summary>
        public void RenderNextFrame(DateTime frameTime)
        {
            try
            {
                // The write lock lets only one caller at a time test and clear the ready flag.
                m_lock.EnterWriteLock();
                try
                {
                    // Any exception thrown in here, this one included, is caught by the outer
                    // catch, so callers never see it.
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AsyncDecodedFramesReceiver");
                    }
                    // Returns without touching the flag, so a pending ready signal isn't consumed
                    // while disconnected.
                    if (!m_clientStream.IsConnected)
                    {
                        return;
                    }

                    if (m_readyToRender)
                    {
                        // Cleared before sending, so a second call made before the server answers
                        // sends nothing; the server must send another 1 to allow the next request.
                        m_readyToRender = false;
                        m_sendNextFrameNeededToPipe(frameTime);
                        m_clientStream.Flush();
                    }
                }
                finally
                {
                    m_lock.ExitWriteLock();
                }
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Error while writing on the client stream.");
                // Happens usually when the client is disconnected (server side). 
                // Leave the ready to render flag to true
                m_readyToRender = true; 
            }
        }

        /// <summary>
        /// <see cref="IRenderingCoordinator"/>
        /// </summary>
        public void RenderNextFrame()
        {
            // Uses DateTime.MinValue as the time, which in time mode sends a tick count of 0.
            RenderNextFrame(DateTime.MinValue);
        }

        void InvokeFatalErrorOccured(EventArgs e)
        {
            // A local copy guards against a concurrent unsubscribe between the null check and the
            // call.
            EventHandler handler = FatalErrorOccured;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void InvokeRenderNextFrameNeeded(EventArgs e)
        {
            EventHandler handler = RenderNextFrameNeeded;
            if (handler != null)
            {
                handler(this, e);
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
    }
}

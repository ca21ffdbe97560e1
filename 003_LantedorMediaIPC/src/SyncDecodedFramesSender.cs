/*
 * Acts as the client end of the same pipe pair: it writes render requests on the pipe suffixed
 * "_Sender" and reads ready bytes from the pipe suffixed "_Receiver". The constructor picks a
 * writer delegate for either one signal byte or an eight-byte tick count. It then starts a
 * background thread that connects both pipes and keeps a volatile ready flag in step with each
 * byte received. RenderNextFrame sends a request only when the flag is set and clears it, so each
 * request must be matched by a fresh ready byte from the peer. Write and read failures, and the
 * peer's going, mark the fatal flag, close the pipes and raise the fatal event, and a
 * reader-writer lock keeps the outgoing stream from being closed during a write.
 */
namespace Lantedor.Media.IPC;

using Diagnostics.Logging;

using System;
using System.IO.Pipes;
using System.Threading;

/// <summary>
/// Reports to sensor when it is time to render the next frame.
/// </summary>
public class SyncDecodedFramesSender : IRenderingCoordinator, IDisposable
{
    #region Fields

    /// <summary>
    /// Adapter client logger.
    /// </summary>
    private readonly ILogger m_logger;

    /// <summary>
    /// ReaderWriterLockSlim for the sender to use when using senderClientStream
    /// </summary>
    private readonly ReaderWriterLockSlim m_lockSender = new ReaderWriterLockSlim();

    /// <summary>
    /// A delegate of the method to use for notifying the other side that it can render the next frame.
    /// </summary>
    private readonly SendNextFrameNeededToPipe m_sendNextFrameNeededToPipe;

    /// <summary>
    /// Set only at the end of Dispose, and CloseNamedPipes returns early once it is true.
    /// </summary>
    private bool m_isDisposed;
    /// <summary>
    /// Written by the receiving thread and read and cleared by RenderNextFrame on other threads,
    /// hence volatile. It is true only when the peer's last byte was 1.
    /// </summary>
    private volatile bool m_readyToRender;

    /// <summary>
    /// Client connection.
    /// </summary>
    private NamedPipeClientStream m_receiverClientStream;

    /// <summary>
    /// Reading thread that will receive server reception notice.
    /// </summary>
    private Thread m_receiveThread;

    /// <summary>
    /// Message constructed by timestamp. Important! set only when require and should be used directly after the rendering command because will be overridden
    /// on the next call to <see cref="RenderNextFrame(DateTime)"/>
    /// </summary>
    private byte[] m_renderNextFrameMessage;

    /// <summary>
    /// Client connection.
    /// </summary>
    private NamedPipeClientStream m_senderClientStream;

    #endregion Fields

    #region Events

    /// <summary>
    /// The FatalErrorOccuredEvent event name.
    /// </summary>
    public event EventHandler FatalErrorOccured;

    /// <summary>
    /// The RenderNextFrameNeeded event name.
    /// </summary>
    public event EventHandler RenderNextFrameNeeded;

    /// <summary>
    /// Event triggered when the decoding is done and the next frame is ready to render.The passed date time matching the next frame timestamp.
    /// </summary>
    public event EventHandler<FrameTimeEventArgs> RenderNextFrameNeededWithTime;

    #endregion Events

    #region Properties

    /// <summary>
    /// ToBeDeleted: don't use it
    /// </summary>
    public bool IsReadyToRender
    {
        // Returns false once a fatal error is flagged or while the outgoing pipe is missing or
        // disconnected. The stream check runs under the read lock so CloseNamedPipes cannot null
        // the stream in between.
        get
        {
            if (IsFatalErrorOccurred)
            {
                return false;
            }

            m_lockSender.EnterReadLock();

            try
            {
                if (m_senderClientStream == null || !m_senderClientStream.IsConnected)
                {
                    return false;
                }

                return m_readyToRender;
            }
            finally
            {
                m_lockSender.ExitReadLock();
            }
        }
        set
        {
            // Only changes the local flag; nothing is sent to the peer.
            m_readyToRender = value;
        }
    }

    /// <summary>
    /// Gets or sets whether a fatal error occurred.
    /// </summary>
    public bool IsFatalErrorOccurred
    {
        get;
        set;
    }

    #endregion Properties

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pipeName">The name of the pipe.</param>
    /// <param name="sendTimeWithNextFrame">Whether the frame time is sent with each render request.</param>
    public SyncDecodedFramesSender(string pipeName, bool sendTimeWithNextFrame)
    {
        m_logger = GlobalLogManager.CreateInstanceLogger(this);
        if (!sendTimeWithNextFrame)
        {
            // Sends the single byte 1 and ignores the frame time.
            m_sendNextFrameNeededToPipe = (_ => { m_senderClientStream.WriteByte(1); });
        }
        else
        {
            m_sendNextFrameNeededToPipe = (time =>
                {
                    // The ticks are written as 8 bytes in BitConverter order, which the other side
                    // decodes with BitConverter.ToInt64. A new array is created on every call.
                    m_renderNextFrameMessage = BitConverter.GetBytes(time.Ticks);
                    m_senderClientStream.Write(m_renderNextFrameMessage, 0, sizeof(long));
                });
        }

        // Initialize client connection
        m_senderClientStream = new NamedPipeClientStream(".", pipeName + "_Sender", PipeDirection.Out, PipeOptions.None);
        m_receiverClientStream = new NamedPipeClientStream(".", pipeName + "_Receiver", PipeDirection.In, PipeOptions.None);

        // Initialize receiving thread.
        m_receiveThread = new Thread(ReceivingThread);
        m_receiveThread.Name = "OOP SyncDecodedFramesSender - " + pipeName;
        m_receiveThread.IsBackground = true;
        // Started at once; the thread does the connecting, so construction never blocks on the
        // peer.
        m_receiveThread.Start();

    }

    #endregion Constructors

    #region IDisposable Members

    /// <summary>
    /// Implements the IDisposable interface. Free managed and native resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Free managed and native resources.
    /// </summary>
    /// <param name="disposing">Whether managed or native resources should be freed.</param>
    private void Dispose(bool disposing)
    {
        if (!m_isDisposed)
        {
            if (disposing)
            {
                try
                {
                    // Aborting first stops the thread's blocking connect or read before its
                    // streams are closed. A runtime without thread aborts throws here, and the
                    // streams are still closed below.
                    try
                    {
                        m_receiveThread?.Abort();
                    }
                    catch (Exception ex)
                    {
                        m_logger.TraceWarning(ex, "Exception while trying to abort the receiving thread in the DecodedframesSender");
                    }
                    m_receiveThread = null;
                    // Must run before m_isDisposed is set, since CloseNamedPipes does nothing
                    // afterwards.
                    CloseNamedPipes();
                    m_lockSender?.Dispose();
                    m_logger.TraceInformation("Disposed");
                    m_logger.Dispose();
                }
                catch (Exception ex)
                {
                    m_logger.TraceWarning(ex, "Exception while trying to dispose the DecodedframesSender");
                }
            }

            m_isDisposed = true;
        }
    }

    public void RenderNextFrame()
    {
        // Sends DateTime.MinValue when no time is given, which is 0 ticks in timestamp mode.
        RenderNextFrame(DateTime.MinValue);
    }

    public void RenderNextFrame(DateTime frameTime)
    {
        try
        {
            // Placed inside the outer try so that a failure to take an already disposed lock is
            // still caught below. The write lock lets only one caller at a time test and clear
            // the ready flag.
            m_lockSender.EnterWriteLock();
            try
            {
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException("SyncDecodedFramesReceiver");
                }

                // Before the connection is made, or after a fatal error closed the pipes, the
                // request is dropped without marking an error.
                if (m_senderClientStream == null || !m_senderClientStream.IsConnected)
                {
                    return;
                }

                if (m_readyToRender)
                {
                    if (m_logger.IsPerformanceEnabled)
                    {
                        m_logger.TracePerformance("RenderNextFrame frameTime: {0}", frameTime.ToString("HH:mm:ss.fff"));
                    }

                    // Cleared before writing, so a second call before the peer answers sends
                    // nothing; the peer's next byte of 1 re-enables sending.
                    m_readyToRender = false;
                    m_sendNextFrameNeededToPipe(frameTime);
                    // Flushed at once so the request is not held in a buffer.
                    m_senderClientStream.Flush();
                }
            }
            finally
            {
                m_lockSender.ExitWriteLock();
            }
        }
        catch (Exception ex)
        {
            // This catch sits outside the inner finally, so the write lock is already released
            // before CloseNamedPipes takes it again, which ReaderWriterLockSlim would refuse to a
            // thread still holding it.
            m_logger.TraceWarning(ex, "Error while writing on the client stream.");

            IsFatalErrorOccurred = true;
            CloseNamedPipes();
            InvokeFatalErrorOccured(EventArgs.Empty);
        }
    }

    #endregion IDisposable Members

    #region Methods

    /// <summary>
    /// Closes the named pipe and disposes it.
    /// </summary>
    private void CloseNamedPipes()
    {
        try
        {
            // If the object is disposed then we don't want to try to acquire the write lock because it breaks if it's already disposed
            if (m_isDisposed)
            {
                return;
            }

            // acquire the write lock so that nothing else uses senderClientStream while this thread is disposing it
            m_lockSender.EnterWriteLock();
            try
            {
                // Closed and disposed under the write lock, so no caller holding the read lock can
                // be using the stream at the same time.
                if (m_senderClientStream != null)
                {
                    m_senderClientStream.Close();
                    m_senderClientStream.Dispose();
                    m_senderClientStream = null;
                }
            }
            finally
            {
                m_lockSender.ExitWriteLock();
            }

            // The incoming stream is handled outside the lock, which guards only the outgoing
            // stream.
            if (m_receiverClientStream != null)
            {
                m_receiverClientStream.Close();
                m_receiverClientStream.Dispose();
                m_receiverClientStream = null;
            }
        }
        catch (Exception ex)
        {
            m_logger.TraceInformation(ex, "Exception occurred when trying to close named pipes");
        }
    }

    /// <summary>
    /// Invokes the FatalErrorOccured event.
    /// </summary>
    /// <param name="e">The event parameters.</param>
    private void InvokeFatalErrorOccured(EventArgs e)
    {
        FatalErrorOccured?.Invoke(this, e);
    }

    /// <summary>
    /// Invokes the RenderNextFrameNeeded event.
    /// </summary>
    /// <param name="e">The event parameters.</param>
    private void InvokeRenderNextFrameNeeded(EventArgs e)
    {
        RenderNextFrameNeeded?.Invoke(this, e);
    }

    /// <summary>
    /// Invokes the RenderNextFrameNeededWithTime event.
    /// </summary>
    /// <param name="e">The event parameters.</param>
    private void InvokeRenderNextFrameNeededWithTime(FrameTimeEventArgs e)
    {
        RenderNextFrameNeededWithTime?.Invoke(this, e);
    }

    /// <summary>
    /// Wait for receive to occur and invoke RenderNextFrameNeeded event.
    /// </summary>
    private void ReceivingThread()
    {
        try
        {
            // Connect is called without a timeout, so it blocks until the peer's server pipes
            // exist. Connecting the "_Sender" pipe first mirrors the order in which the server
            // waits.
            m_senderClientStream.Connect();
            m_receiverClientStream.Connect();
            m_logger.TraceInformation("DecodedFramesSender succfessully connected");

            while (!m_isDisposed && m_receiverClientStream.IsConnected)
            {
                // ReadByte blocks for the next byte. Any value other than 1 clears the flag, and
                // -1, the end of the stream, means the peer has gone, a fatal error.
                var result = m_receiverClientStream.ReadByte();
                m_readyToRender = result == 1;
                if (result == -1)
                {
                    throw new System.IO.EndOfStreamException("The receiver has gone.");
                }
            }
        }
        catch (ThreadAbortException)
        {
            // Dispose is what aborts this thread, so nothing is flagged.
            m_logger.TraceInformation("Aborting receiving thread.");
        }
        catch (Exception ex)
        {
            m_logger.TraceWarning(ex, "Error while setting up the client stream.");

            // Connection or read failures set the fatal flag, so IsReadyToRender returns false
            // from then on.
            IsFatalErrorOccurred = true;
            CloseNamedPipes();
            InvokeFatalErrorOccured(EventArgs.Empty);
        }
    }

    /// <summary>
    /// The method delegate used for sending the NextFrameNeeded signal
    /// </summary>
    /// <param name="frameTime">The time of the frame to render.</param>
    private delegate void SendNextFrameNeededToPipe(DateTime frameTime);

    #endregion Methods
}

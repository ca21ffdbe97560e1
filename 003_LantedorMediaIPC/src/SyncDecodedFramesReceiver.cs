/*
 * Hosts the server end of two one-way byte-mode named pipes: it listens on the pipe suffixed
 * "_Sender" for render requests and writes ready or not-ready bytes on the pipe suffixed
 * "_Receiver". The constructor creates both pipes and a connection thread. That thread waits for
 * the peer on both pipes, picks the handler that matches the message size, and only then starts
 * the receiving thread, which raises a render event for each message it reads. A one-shot 30
 * second timer aborts the connection thread if the peer has not finished connecting. The ready
 * setter and pipe closing share the outgoing stream under a reader-writer lock, and every failure
 * path closes both pipes and raises the fatal event on the thread pool.
 */
namespace Lantedor.Media.IPC;

using Diagnostics.Logging;

using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

/// <summary>
/// Reports to sensor when it is time to render the next frame.
/// </summary>
public class SyncDecodedFramesReceiver : IRenderingCoordinator, IDisposable
{
    #region Constants

    /// <summary>
    /// Byte sent by the consumer to indicate next frame is not ready for rendering.
    /// </summary>
    private const byte NextFrameNotReadyToRender = 0;

    /// <summary>
    /// Byte sent by the consumer to indicate next frame is ready for rendering.
    /// </summary>
    private const byte NextFrameReadyToRender = 1;

    #endregion Constants

    #region Fields

    /// <summary>
    /// Adapter client logger.
    /// </summary>
    private readonly ILogger m_logger;

    /// <summary>
    /// ReaderWriterLockSlim for the sender to use when using senderClientStream
    /// </summary>
    private ReaderWriterLockSlim m_lockSender = new ReaderWriterLockSlim();

    /// <summary>
    /// Set only at the end of Dispose, after the pipes are closed. The setter, CloseNamedPipes and
    /// the receive loop all check it.
    /// </summary>
    private bool m_isDisposed;

    /// <summary>
    /// The value last given to the IsReadyToRender setter.
    /// </summary>
    private bool m_isReadyToRender;

    /// <summary>
    /// Reused buffer for each incoming message, sized by m_receiveSize to either one byte or the
    /// eight bytes of a long tick count.
    /// </summary>
    private byte[] m_latestReceivedBytes;

    /// <summary>
    /// Stays null until both connections succeed, and the timeout callback relies on that to tell
    /// whether connecting is still pending.
    /// </summary>
    private ReadBytesFromStream m_readBytesDelegate;

    /// <summary>
    /// Client connection.
    /// </summary>
    private NamedPipeServerStream m_receiverServerStream;

    /// <summary>
    /// Size of the message to receive.
    /// </summary>
    private int m_receiveSize;

    /// <summary>
    /// Reading thread that will receive server reception notice.
    /// </summary>
    private Thread m_receivingThread;

    /// <summary>
    /// Client connection.
    /// </summary>
    private NamedPipeServerStream m_senderServerStream;

    /// <summary>
    /// Timer that will expire if a client hasn't connected after a certain amount of time
    /// </summary>
    private Timer m_unusedConnectionTimer;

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
    /// Event triggered when the decoding is done and the next frame is ready to render. The passed date time matching the next frame timestamp.
    /// </summary>
    public event EventHandler<FrameTimeEventArgs> RenderNextFrameNeededWithTime;

    #endregion Events

    #region Properties

    /// <summary>
    /// Gets or sets whether the next frame is ready to render.
    /// </summary>
    public bool IsReadyToRender
    {
        get
        {
            return m_isReadyToRender;
        }

        // Writes one byte to the peer, 1 for true and 0 for false. The read lock lets setters
        // proceed together, while only CloseNamedPipes, holding the write lock, can replace the
        // stream.
        set
        {
            // If the object is disposed then we don't want to try to acquire the write lock because it breaks if it's already disposed
            if (m_isDisposed || m_lockSender == null)
            {
                return;
            }

            m_isReadyToRender = value;
            m_lockSender.EnterReadLock();

            try
            {
                // Re-checked under the lock. Any exception in this block, including this one, is
                // caught below and only logged, so the setter never throws to its caller.
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException("AsyncDecodedFramesReceiver");
                }

                // Before the peer connects, or after the pipes are closed, the value is dropped
                // without any error.
                if (m_senderServerStream != null && m_senderServerStream.IsConnected)
                {
                    m_senderServerStream.WriteByte(value ? NextFrameReadyToRender : NextFrameNotReadyToRender);
                }
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Error setting IsReadyToRender");
            }
            finally
            {
                m_lockSender.ExitReadLock();
            }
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
    /// <param name="sendTimeWithFrameRender">Whether the frame time is received with each render request.</param>
    public SyncDecodedFramesReceiver(string pipeName, bool sendTimeWithFrameRender)
    {
        m_logger = GlobalLogManager.CreateInstanceLogger(this);
        // With timestamps, each render request is a long of ticks, 8 bytes; otherwise it is a
        // single signal byte.
        m_receiveSize = sendTimeWithFrameRender ? sizeof(long) : sizeof(byte);
        m_latestReceivedBytes = new byte[m_receiveSize];

        try
        {
            // Names are crossed with the client side: this outgoing pipe carries ready bytes under
            // the "_Receiver" suffix, while the incoming pipe uses "_Sender". Each pipe allows a
            // single instance in byte mode. Asynchronous makes their waits and reads managed
            // waits, which a thread abort can end.
            m_senderServerStream = new NamedPipeServerStream(pipeName + "_Receiver", PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            m_receiverServerStream = new NamedPipeServerStream(pipeName + "_Sender", PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

            // Receiving thread creation
            m_receivingThread = new Thread(ReceivingThread);
            m_receivingThread.IsBackground = true;
            m_receivingThread.Name = "OOP SyncDecodedFramesReceiver Receiver - " + pipeName;

            // Connection thread creation
            var connectionThread = new Thread(_ =>
            {
                try
                {
                    // Neither wait has a timeout of its own; the timer below is what ends them.
                    // The incoming pipe is awaited first, matching the order in which the client
                    // connects.
                    m_receiverServerStream.WaitForConnection();
                    m_senderServerStream.WaitForConnection();

                    if (sendTimeWithFrameRender)
                    {
                        // Decodes the 8 buffered bytes as DateTime ticks. A peer that sends
                        // DateTime.MinValue gives 0 ticks, so the event time is also
                        // DateTime.MinValue.
                        m_readBytesDelegate = () =>
                        {
                            var ticks = BitConverter.ToInt64(m_latestReceivedBytes, 0);
                            InvokeRenderNextFrameNeededWithTime(new FrameTimeEventArgs(new DateTime(ticks)));
                        };
                    }
                    else
                    {
                        m_readBytesDelegate = InvokeRenderNextFrameNeeded;
                    }

                    // Started only here, after both connections and the handler exist, so the loop
                    // never reads from an unconnected pipe or calls a null delegate.
                    m_receivingThread.Start();

                }
                catch (Exception ex)
                {
                    // Reached on pipe errors and also when the timeout aborts this thread, because
                    // the abort exception is caught here as well.
                    m_logger.TraceWarning(ex, "Error while connecting the decoding pipe");
                    CloseNamedPipes();
                    InvokeFatalErrorOccured();
                }
            });
            connectionThread.IsBackground = true;
            connectionThread.Name = "OOP SyncDecodedFramesReceiver Connection - " + pipeName;
            connectionThread.Start();

            // Set a timer to cancel the connection if the client doesn't connect after N seconds
            m_unusedConnectionTimer = new Timer(OnConnectionTimeouts, connectionThread, 30000, Timeout.Infinite);
        }
        catch (Exception ex)
        {
            m_logger.TraceWarning(ex, "Error while trying to setup de named pipe");
            CloseNamedPipes();
            InvokeFatalErrorOccured();
        }
    }

    /// <summary>
    /// Aborts the connection thread only while it is still waiting, which the null handler shows.
    /// If both connections finished just before the timer ran, the thread is left alone. Either
    /// way, the timer is stopped and disposed.
    /// </summary>
    private void OnConnectionTimeouts(object state)
    {
        try
        {
            var thread = (Thread)state;
            // In the rare chance that the thread hasn't finished executing when this method is executing.
            // This happens if the wait for connect succeeds just as the timer's execution starts
            if (thread.IsAlive && m_readBytesDelegate == null)
            {
                thread.Abort();
            }
        }
        finally
        {
            m_unusedConnectionTimer.Change(Timeout.Infinite, Timeout.Infinite);
            m_unusedConnectionTimer.Dispose();
            m_unusedConnectionTimer = null;
        }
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
                // The receive thread is aborted first so it stops reading before its pipes are
                // closed.
                m_receivingThread?.Abort();
                m_receivingThread = null;
                // Must run before m_isDisposed is set, because CloseNamedPipes returns immediately
                // once the object is marked disposed.
                CloseNamedPipes();
                // Free other state (managed objects).
                m_lockSender.Dispose();
                // Cleared so the IsReadyToRender setter sees the null and returns without touching
                // the disposed lock.
                m_lockSender = null;
                m_logger.TraceInformation("Disposed");
                m_logger.Dispose();
            }

            m_isDisposed = true;

        }
    }

    #endregion IDisposable Members

    #region Methods

    /// <summary>
    /// Raises RenderNextFrameNeeded here, on the receiving side, as a request from the pipe would.
    /// </summary>
    public void RenderNextFrame()
    {
        InvokeRenderNextFrameNeeded();
    }

    /// <summary>
    /// Raises RenderNextFrameNeededWithTime here, on the receiving side, with the given frame time.
    /// </summary>
    /// <param name="frameTime">The time of the frame to render.</param>
    public void RenderNextFrame(DateTime frameTime)
    {
        InvokeRenderNextFrameNeededWithTime(new FrameTimeEventArgs(frameTime));
    }

    /// <summary>
    /// Closes the named pipe and disposes it.
    /// </summary>
    private void CloseNamedPipes()
    {
        try
        {
            // If the object is disposed then we don't want to try to acquire the write lock because it breaks if already disposed
            if (m_isDisposed)
            {
                return;
            }

            // acquire the write lock so that nothing else uses senderClientStream while this thread is disposing it
            m_lockSender.EnterWriteLock();
            try
            {
                try
                {
                    m_senderServerStream?.Close();
                }
                catch (Exception ex)
                {
                    m_logger.TraceWarning(ex, "Error while disposing the server stream.");
                }
            }
            finally
            {
                // The stream is disposed and cleared in the finally, even if Close threw, and
                // before the write lock is released. A setter waiting on the read lock then finds
                // it null and writes nothing.
                m_senderServerStream?.Dispose();
                m_senderServerStream = null;
                m_lockSender.ExitWriteLock();
            }

            try
            {
                // The incoming stream is closed outside the lock, which guards only the outgoing
                // stream.
                m_receiverServerStream?.Close();
            }
            catch (Exception ex)
            {
                m_logger.TraceWarning(ex, "Error while disposing the server stream.");
            }
            finally
            {
                m_receiverServerStream?.Dispose();
                m_receiverServerStream = null;
            }
        }
        catch (Exception ex)
        {
            // May happen when trying to close the named pipe while it's already closed on the other end
            m_logger.TraceInformation(ex, "Exception occurred when trying to close named pipes");
        }
    }

    /// <summary>
    /// Invokes the FatalErrorOccured event.
    /// </summary>
    private void InvokeFatalErrorOccured()
    {
        // The flag tells a caller who subscribes late, e.g. after a failing constructor. The event
        // is queued to the thread pool so that handlers do not run on the connection or receiving
        // thread that failed and is still inside its catch block.
        IsFatalErrorOccurred = true;
        ThreadPool.QueueUserWorkItem(_ =>
        {
            FatalErrorOccured.Raise(this, EventArgs.Empty);
        });
    }

    /// <summary>
    /// Invokes the RenderNextFrameNeeded event.
    /// </summary>
    private void InvokeRenderNextFrameNeeded()
    {
        // Runs on the receiving thread, so handlers delay the next read until they return.
        RenderNextFrameNeeded?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Invokes the RenderNextFrameNeededWithTime event.
    /// </summary>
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
            m_logger.TraceInformation("Client now connected");

            // Loops until disposed. A disconnected pipe or the end of the stream means the client
            // has gone, which ends the loop as a read failure does.
            while (!m_isDisposed)
            {
                // Check if the client has been taken away (maybe he got killed) and the pipe is closing
                if (m_receiverServerStream.IsConnected)
                {
                    // Blocks until data arrives, then reads the rest of a message that came in
                    // pieces. A zero-byte read is the end of the stream.
                    var numberRead = m_receiverServerStream.Read(m_latestReceivedBytes, 0, m_receiveSize);
                    for (var read = numberRead; read > 0 && numberRead < m_receiveSize; numberRead += read)
                    {
                        read = m_receiverServerStream.Read(m_latestReceivedBytes, numberRead, m_receiveSize - numberRead);
                    }

                    if (numberRead == m_receiveSize)
                    {
                        m_readBytesDelegate();
                    }
                    else
                    {
                        throw new EndOfStreamException("The client has gone.");
                    }
                }
                else
                {
                    throw new IOException("The client is no longer connected.");
                }
            }
        }
        catch (ThreadAbortException)
        {
            // Dispose is what aborts this thread, so the abort is only logged and no fatal event
            // is raised.
            m_logger.TraceInformation("Receiving thread is being aborted.");
        }
        catch (Exception ex)
        {
            // Any other read or handler failure, or the client's going, closes both pipes and
            // reports a fatal error, which ends the loop.
            m_logger.TraceWarning(ex, "Error while trying to read from the server stream");
            CloseNamedPipes();
            InvokeFatalErrorOccured();
        }
    }

    /// <summary>
    /// Signature shared by the two render handlers chosen in the connection thread.
    /// </summary>
    private delegate void ReadBytesFromStream();

    #endregion Methods
}

/*
 * Runs the server end of a one-way, byte-mode named pipe that accepts a single client. The
 * constructor starts a background worker that creates the pipe and blocks until a client connects,
 * while a one-shot timer aborts that worker if no writer exists after thirty seconds. SendData
 * takes a reference on ref-counted items and queues them under m_syncRoot, then pulses the worker.
 * The worker takes one item at a time, writes it outside the lock and releases it. Dispose clears
 * the queue and pulses before joining the worker, so a waiting worker wakes and sees the disposed
 * flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Lantedor.Diagnostics.Logging;
using Lantedor.Memory;

namespace Lantedor.Media.IPC
{
    internal class SyncDataSender:  IInterProcessDataSender, IDisposable
    {
        /// <summary>
        /// Guarded by m_syncRoot. Every IBuffer in it holds one reference taken in SendData, which
        /// is released once the item is written or cleared.
        /// </summary>
        private readonly Queue<ISerializableToNamedPipe> m_bufferQueue;
        private readonly ILogger m_logger;
        private readonly object m_syncRoot = new object();
        private BinaryWriter m_binaryWriter;
        private bool m_isDisposed;
        /// <summary>
        /// Volatile because the worker thread writes it and SendData callers read it without taking
        /// the lock.
        /// </summary>
        private volatile bool m_isReadyToSend;
        private Thread m_serializationThread;
        private NamedPipeServerStream m_serverStream;
        /// <summary>
        /// Created with no due time, so it only starts counting once InitializeServerStream arms
        /// it.
        /// </summary>
        private Timer m_unusedConnectionTimer;

        /// <summary>
        /// Unlocked read here; SendData reads it only while holding the lock.
        /// </summary>
        public int PendingItemCount => m_bufferQueue.Count;

        public SyncDataSender(string pipeName)
        {
            m_logger = GlobalLogManager.CreateInstanceLogger(this);
            m_bufferQueue = new Queue<ISerializableToNamedPipe>();
            m_unusedConnectionTimer = new Timer(OnConnectionTimeouts);

            m_serializationThread =
                new Thread(SendingDataLoop)
                {
                    IsBackground = true,
                    Name = string.Format("OOP SyncDataSender SerializationThread - {0}", pipeName)
                };
            m_serializationThread.Start(pipeName);
        }

        /// <summary>
        /// Zero or less disables throttling. Example: with a threshold of 10 and 10 items already
        /// pending, the whole queue is dropped, the new item is not queued and SendData returns
        /// false.
        /// </summary>
        public int ThrottlingThreshold { private get; set; }

        /// <summary>
        /// Aborts the worker only while m_binaryWriter is still null, meaning no client has
        /// connected yet. In every case it stops and disposes the timer so it fires only once.
        /// </summary>
        private void OnConnectionTimeouts(object state)
        {
            lock (m_syncRoot)
            {
                if (m_binaryWriter == null)
                {
                    if (m_serializationThread != null && m_serializationThread.IsAlive && !m_isDisposed)
                    {
                        m_serializationThread.Abort();
                    }
                }
                m_unusedConnectionTimer.Change(Timeout.Infinite, Timeout.Infinite);
                m_unusedConnectionTimer.Dispose();
                m_unusedConnectionTimer = null;
            }
        }

        #region Public Methods
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The flag is set first so that any second call returns at once, including the worker's
        /// own call after a failed connection. The same flag also ends the worker's send loop.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;

            m_isDisposed = true;

            if (disposing)
            {
                m_logger.TraceInformation("Disposing the SyncEncodedFramesSender");

                // need to be called first because it will wake up the other thread if waiting on on data available.
                lock (m_syncRoot)
                {
                    ClearBufferQueue();
                    Monitor.PulseAll(m_syncRoot);
                }

                if (m_serializationThread != null)
                {
                    // Gives the worker 500 ms to finish its current write and leave, then aborts
                    // it, because a write can block on a client that does not read. The worker's
                    // own call, after a failed connection, neither waits for nor aborts itself.
                    if (m_serializationThread != Thread.CurrentThread && !m_serializationThread.Join(500))
                    { 
                        m_serializationThread.Abort(); 
                    }
                    m_serializationThread = null;
                }

                if (m_serverStream != null)
                {
                    if (m_binaryWriter != null)
                    {
                        try
                        {
                            // prevent deadlock if we try to write or read directly or thru the binaryreader/writer
                            // if the pipe is brocken.
                            m_serverStream.Close();
                        }
                        catch (Exception e)
                        {
                            m_logger.TraceWarning(e, "Error while closing server stream");
                        }
                    }
                    m_serverStream.Dispose();
                    m_serverStream = null;
                }

                if (m_binaryWriter != null)
                {
                    m_binaryWriter.Close();
                    m_binaryWriter.Dispose();
                    m_binaryWriter = null;
                }

                m_logger.Dispose();
            }
        }

        /// <summary>
        /// Returns false without queuing while no client is connected, after the worker is gone, or
        /// when throttling applies. True only means the item was queued, not that it was delivered.
        /// </summary>
        public bool SendData(ISerializableToNamedPipe buffer)
        {
            if (!m_isReadyToSend)
            {
                if (m_logger.IsInformationEnabled)
                    m_logger.TraceInformation("Skip frame to decode since we are not ready to send to the other process");                    

                return false;                
            }

            if (m_serializationThread == null)
            {
                m_logger.TraceWarning("Serialization thread is not available");
                return false;                
            }

            var bufferAsRefCounting = buffer as IBuffer;
            if (bufferAsRefCounting != null)
            {
                // The reference is taken before the lock so the queue owns one; every false return
                // after this point releases it.
                bufferAsRefCounting.AddRef();
            }

            lock (m_syncRoot)
            {
                if (ThrottlingThreshold > 0 && PendingItemCount >= ThrottlingThreshold)
                {
                    m_logger.TraceWarning("Applying throttling in the sync data sender");
                    // Throttling drops every pending item, not just the oldest.
                    ClearBufferQueue();
                    if (bufferAsRefCounting != null)
                        bufferAsRefCounting.Release();
                    return false;
                }
                m_bufferQueue.Enqueue(buffer);
                // Wakes the worker if it is blocked in Monitor.Wait.
                Monitor.PulseAll(m_syncRoot);
            }

            return true;
        }

        public void Reset()
        {
            lock (m_syncRoot)
            {
                ClearBufferQueue();
            }
        }

        // Call this method from within a lock
        private void ClearBufferQueue()
        {
            // Releases the reference SendData took on each ref-counted item; other items are
            // simply discarded.
            while (m_bufferQueue.Count > 0)
            {
                var frame = m_bufferQueue.Dequeue() as IBuffer;
                if (frame != null)
                    frame.Release();
            }
        }

        #endregion

        /// <summary>
        /// Runs on the worker thread and receives the pipe name as the thread start argument.
        /// </summary>
        private void SendingDataLoop(object pipeNameToCast)
        {
        	IBuffer buffer = null;

            try
            {
                var pipeName = pipeNameToCast as string;

                // Blocks until a client connects. On failure the sender disposes itself, so later
                // SendData calls keep returning false.
                m_isReadyToSend = InitializeServerStream(pipeName);
                if (!m_isReadyToSend)
                {
                    Dispose();
                    return;
                }

                while (!m_isDisposed)
                {
                    ISerializableToNamedPipe item;
                    lock (m_syncRoot)
                    {
                        if (m_bufferQueue.Count == 0)
                        {
                            // Wait releases the lock until SendData or Dispose pulses. Dispose
                            // empties the queue before pulsing, so the recheck skips to the loop
                            // test, which then sees m_isDisposed.
                            Monitor.Wait(m_syncRoot);

                            if (m_bufferQueue.Count == 0)
                                continue;
                        }

                        item = m_bufferQueue.Dequeue();
                    }

                    // no need to push inside the lock
                    buffer = item as IBuffer;

                    // If the client has disconnected, the item is still dequeued and released but
                    // never written, so it is dropped.
                    if (m_serverStream != null && m_serverStream.IsConnected)
                    {
                        if (m_binaryWriter != null)
                        {
                            // this call will block since the OOP (Client) might not read.
                            item.SerializeToNamedPipe(m_binaryWriter);
                            m_binaryWriter.Flush();
                        }
                    }

                    if (buffer != null)
                    {
                        buffer.Release();
                        buffer = null;
                    }
                }

                m_logger.TraceInformation("instance is disposed, exiting normally");
            }
            catch (ThreadAbortException)
            {
                m_logger.TraceInformation("thread aborted");
            } 
            catch (Exception e)
            {
                m_logger.TraceWarning(e, string.Format("Exception while sending data in the SendDataLoop : {0} NamedPipe: {1}", e.Message, pipeNameToCast));
            }

            // Non-null only when an exception struck between dequeue and release, so that item's
            // reference is not leaked.
            if (buffer != null)
                buffer.Release();
        }

        /// <summary>
        /// Returns true only when a client is connected, the sender was not disposed meanwhile, and
        /// the writer exists.
        /// </summary>
        private bool InitializeServerStream(string pipeName)
        {
            try
            {
                // Asynchronous makes the wait below a managed wait, which the timeout's abort can end.
                m_serverStream = new NamedPipeServerStream(pipeName, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                // Arms the one-shot thirty-second timeout just before the blocking wait.
                m_unusedConnectionTimer.Change(30000, Timeout.Infinite);
                m_serverStream.WaitForConnection();
            }
            catch (Exception e)
            {
                m_logger.TraceWarning(e, "Error while waiting for connection");
                return false;
            }

            // Dispose may have run while this thread waited for a client.
            if (m_isDisposed || !m_serverStream.IsConnected)
            {
                m_logger.TraceWarning("Connection to serverstream lost.");
                return false;
            }

            try
            {
                // A non-null writer tells the timeout callback that a client connected, so it no
                // longer aborts the worker.
                m_binaryWriter = new BinaryWriter(m_serverStream);
                m_logger.TraceInformation("SyncEncodedFramesSender succesfully connected");
            }
            catch (Exception e)
            {
                m_logger.TraceWarning(e, "Error while creating the binary writer on the server stream");
                return false;
            }

            return true;
        }
    }
}

/*
 * Connects as a client to a named pipe on the local machine and, on its own thread, repeatedly
 * hands the pipe's BinaryReader to an injected deserializer, raising DataReceived with each item
 * it returns. The constructor starts that thread at once, and the loop waits for the deserializer
 * that Initialize supplies before it connects. Any exception other than a thread abort closes the
 * reader and stream and raises FatalError, which ends the loop. Dispose aborts the thread and then
 * closes the same pipe objects.
 */
namespace Lantedor.Media.IPC
{
	using System;
	using System.IO;
	using System.IO.Pipes;
	using System.Threading;

	/// <summary>
	/// Class which receives serialized objects. It calls events when the objects are received.
	/// </summary>
	/// <typeparam name="T">Type of the objects read through the deserializer.</typeparam>
	internal class AsyncDataReceiver<T> : IInterProcessDataReceiver<T>
	{
		#region Data Members

		/// <summary>
		/// Event raised when object is received.
		/// </summary>
		public event EventHandler<DataReceivedEventArgs<T>> DataReceived;

		/// <summary>
		///  Event raised when a fatal error occurs.
		/// </summary>
		public event EventHandler<EventArgs> FatalError;

		/// <summary>
		/// Underlying reader.
		/// </summary>
		private BinaryReader m_binaryReader;

		/// <summary>
		/// Underlying client stream.
		/// </summary>
		private NamedPipeClientStream m_clientStream;

		/// <summary>
		/// Deserializer. Volatile because Initialize sets it on the caller's thread while the
		/// receiving thread polls it.
		/// </summary>
		private volatile IDeserializerFromNamedPipe<T> m_deserializer;

		/// <summary>
		/// Thread that will continuously read the data until the pipe is close.
		/// </summary>
		private Thread m_processingThread;

		#endregion Data Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AsyncDataReceiver{T}"/> class.
		/// </summary>
		/// <param name="pipeName">Name of the pipe.</param>
		public AsyncDataReceiver(string pipeName)
		{
			// The "." server name means the local machine. The client only reads, and Connect is
			// left to the receiving thread so the constructor does not block while waiting for a
			// server.
			m_clientStream = new NamedPipeClientStream(".", pipeName, PipeDirection.In, PipeOptions.Asynchronous);
			m_binaryReader = new BinaryReader(m_clientStream);
			m_processingThread = new Thread(ReceivingThread);
			m_processingThread.Name = "OOP AsyncDataReceiver - ProcessingThread - " + pipeName;
			// From here ReceivingThread runs alongside the caller, so DataReceived and FatalError
			// handlers are called on that thread.
			m_processingThread.Start();
		}

		#endregion Constructors

		#region IDisposable Members

        public void Dispose()
        {
		    try
		    {
				if (m_processingThread != null)
				{
				    // Abort raises ThreadAbortException inside ReceivingThread, and its dedicated
				    // catch means a normal shutdown does not raise FatalError.
				    m_processingThread.Abort();
                    m_processingThread = null;
				}

                // Any exception from the abort or from closing is swallowed, so Dispose never
                // throws.
                CloseNamedPipe();
            }
            catch (Exception)
            {
            }
        }

		#endregion

        #region Public methods

        /// <summary>
        /// Initializes the specified deserializer.
        /// </summary>
        /// <param name="deserializer">The deserializer.</param>
		public void Initialize(IDeserializerFromNamedPipe<T> deserializer)
		{
		    m_deserializer = deserializer;
		}

		#endregion Methods

		/// <summary>
		/// Closes the named pipe.
		/// </summary>
        private void CloseNamedPipe()
		{
			if (m_binaryReader != null)
			{
				// Closing the reader also closes the stream it wraps. The stream is still closed
				// below in case the reader was already null.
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
		/// Invokes the encoded data received.
		/// </summary>
		/// <param name="e">The <see cref="Lantedor.Media.IPC.DataReceivedEventArgs&lt;T&gt;"/> instance containing the event data.</param>
		private void InvokeEncodedDataReceived(DataReceivedEventArgs<T> e)
		{
			// Copying the delegate to a local means a handler that unsubscribes on another thread
			// between the check and the call cannot cause a NullReferenceException.
			EventHandler<DataReceivedEventArgs<T>> handler = DataReceived;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Invokes the fatal error.
		/// </summary>
		private void InvokeFatalError()
		{
			EventHandler<EventArgs> handler = FatalError;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Receiving thread that will continuously read the data until the pipe is close.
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
                // Waiting for client to connect
				m_clientStream.Connect();

				// The loop has no exit condition. It ends only through an exception from Connect
				// or the deserializer, or through a thread abort from Dispose.
				while (true)
				{
					// Read serialized data.
					var encodedData = m_deserializer.DeserializeFromNamedPipe(m_binaryReader);

					// Raise encoded data received event.
					InvokeEncodedDataReceived(new DataReceivedEventArgs<T>(encodedData));
				}
			}
            catch (ThreadAbortException)
            {
                // The thread is being aborted, get out gracefully
            }
            catch (Exception)
            {
                // The pipe objects are closed and nulled before FatalError handlers run.
                CloseNamedPipe();
                InvokeFatalError();
            }
		}
	}
}

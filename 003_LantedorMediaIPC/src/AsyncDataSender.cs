/*
 * Acts as the server end of a single-instance, outbound named pipe. The constructor queues
 * thread-pool work that creates the pipe and begins an asynchronous wait for a client. When a
 * client connects, the callback wraps the stream in a BinaryWriter and sets the ready flag. Until
 * then SendData returns false; after that it serializes each item through the writer and flushes
 * it. Failures during setup or sending are swallowed and show up only as a false result.
 */
namespace Lantedor.Media.IPC
{
	using System;
	using System.IO;
	using System.IO.Pipes;
	using System.Threading;

	internal class AsyncDataSender : IInterProcessDataSender
	{
		#region Properties

		public int ThrottlingThreshold { private get; set; }

		public int PendingItemCount { get; private set; }

		#endregion Properties

		/// <summary>
		/// Sends the data through the named pipe. Returns false if the pipe is not connected or the send failed.
		/// </summary>
		/// <param name="predecodingBuffer">The predecoding buffer.</param>
		/// <returns></returns>
		public bool SendData(ISerializableToNamedPipe predecodingBuffer)
		{
			// This stays false until OnClientConnected completes, so items sent before a reader
			// connects are dropped.
			if (!m_isReadyToSend)
				return false;

			try
			{
                if (m_serverStream != null && m_serverStream.IsConnected && m_binaryWriter != null)
                {
                    predecodingBuffer.SerializeToNamedPipe(m_binaryWriter);
                    // Flush pushes the item into the pipe immediately instead of leaving it in the
                    // writer's buffer.
                    m_binaryWriter.Flush();   
                    return true;
                }

                return false;
			}
            catch (Exception)
            {
                // Write errors, such as a broken pipe after the client goes away, give false
                // instead of an exception.
                return false;
            }
        }

		public void Reset()
		{
		}

        #region Public methods

		public AsyncDataSender(string pipeName)
		{
			ThreadPool.QueueUserWorkItem(
				param =>
					{
						try
						{
							// The arguments give one instance, byte mode, a 1-byte input buffer
							// and a 5,000,000-byte output buffer.
							m_serverStream = new NamedPipeServerStream(pipeName, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 1, 5000000);
							// A Dispose that ran before the pipe existed is done again for it.
							if (m_isDisposed)
							{
								Dispose();
								return;
							}
							m_serverStream.BeginWaitForConnection(OnClientConnected, null);
						}
						catch (Exception)
						{
							m_isReadyToSend = false;
						}
					});
		}

        #endregion Methods

		#region IDisposable Members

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

		#endregion

        #region Private methods

		private void OnClientConnected(IAsyncResult ar)
		{
			try
			{
				// EndWaitForConnection rethrows any failure of the wait, for example when Dispose
				// has already closed the stream, and the sender then stays not ready.
				m_serverStream.EndWaitForConnection(ar);
				m_binaryWriter = new BinaryWriter(m_serverStream);
				m_isReadyToSend = true;
			}
			catch (Exception)
			{
				m_isReadyToSend = false;
			}
		}

        #endregion Methods

        #region Data Member

        private NamedPipeServerStream m_serverStream;
        private bool m_isReadyToSend;
        private bool m_isDisposed;

        private BinaryWriter m_binaryWriter;

        #endregion
	}
}

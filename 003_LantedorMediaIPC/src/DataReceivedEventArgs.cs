/*
 * Carries one received item to DataReceived subscribers; only the constructor can set the
 * property, so handlers see the item exactly as it was read.
 */
using System;

namespace Lantedor.Media.IPC
{
    internal class DataReceivedEventArgs<T> : EventArgs
    {
        #region Properties

        public T DataReceived { get; private set; }
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the DataReceivedEventArgs class.
        /// </summary>
        /// <param name="dataReceived">The frame received.</param>
        public DataReceivedEventArgs(T dataReceived)
        {
            DataReceived = dataReceived;
        }

        #endregion
    }
}

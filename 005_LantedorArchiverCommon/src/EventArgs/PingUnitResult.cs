/*
 * Wraps a PingResultXml parsed from an XML string and exposes its results read-only, adding an
 * overall verdict and a text summary. Each property reads through to the wrapped object, so any of
 * them throws ArgumentException if the result string behind it has no separator.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Lantedor.Archiver.Common;
using Lantedor.Sentinel.Common.XmlBusinessObjects;

namespace Lantedor.Archiver.Common.EventArgs
{
    [DataContract]
    public class PingUnitResult
    {
        /// <summary>
        /// Marked as a data member so that data contract serialization carries the parsed results.
        /// </summary>
        [DataMember]
        private readonly PingResultXml m_pingResultXml;

        public string HttpDetail
        {
            get { return m_pingResultXml.HttpDetail; }
        }

        public bool HttpSuccess
        {
            get { return m_pingResultXml.HttpSuccess; }
        }

        public bool HttpSupported
        {
            get { return m_pingResultXml.HttpSupported; }
        }

        public bool IsSuccessful
        {
            // True only when all three checks succeeded; HttpSupported plays no part.
            get { return PingSuccess && TcpSuccess && HttpSuccess; }
        }

        public string PingDetail
        {
            get { return m_pingResultXml.PingDetail; }
        }

        public bool PingSuccess
        {
            get { return m_pingResultXml.PingSuccess; }
        }

        public string TcpDetail
        {
            get { return m_pingResultXml.TcpDetail; }
        }

        public bool TcpSuccess
        {
            get { return m_pingResultXml.TcpSuccess; }
        }

        public PingUnitResult(string s)
        {
            m_pingResultXml = (PingResultXml)XmlBusinessObjectBase.Deserialize(s, typeof(PingResultXml), false); 
        }

        /// <summary>
        /// Builds three CRLF-terminated lines such as "Ping True reply"; it throws if any result
        /// has no separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Ping {0} {1}\r\n", PingSuccess, PingDetail);
            sb.AppendFormat("Tcp {0} {1}\r\n", TcpSuccess, TcpDetail);
            sb.AppendFormat("Http {0} {1}\r\n", HttpSuccess, HttpDetail);

            return sb.ToString();
        }
    }
}

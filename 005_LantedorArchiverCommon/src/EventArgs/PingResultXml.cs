/*
 * Holds a unit's ping, TCP and HTTP diagnostic results, each serialized as one string made of a
 * status, then ":::", then a detail. The Success and Details helpers split such a string at its
 * first separator, and the typed properties apply them to each result. Each of these properties
 * throws ArgumentException when its result is null, empty or has no separator.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Lantedor.Sentinel.Common.XmlBusinessObjects;
using System.Xml;
using System.Runtime.Serialization;

namespace Lantedor.Archiver.Common.EventArgs
{
    [XmlRoot("DiagnosticParameters")]
    [DataContract]
    public class PingResultXml
    {
        /// <summary>
        /// For example, "S:::ok" gives success true and detail "ok", and "F:::failed" gives success
        /// false and detail "failed".
        /// </summary>
        private const string Separator = ":::";
        private const string SuccessString = "S";
        private const string HttpFailure = "failed";

        [XmlIgnore]
        public string HttpDetail
        {
            get { return Details(HttpResult); }
        }

        [XmlElement("HttpResult")]
        [DataMember]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string HttpResult { get; set; }

        [XmlIgnore]
        public bool HttpSuccess
        {
            get { return Success(HttpResult); }
        }

        [XmlIgnore]
        public string PingDetail
        {
            get { return Details(PingResult); }
        }

        
        [XmlElement("PingResult")]
        [DataMember]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string PingResult { get; set; }

        [XmlIgnore]
        public bool PingSuccess
        {
            get { return Success(PingResult); }
        }

        [XmlIgnore]
        public string TcpDetail
        {
            get { return Details(TcpResult); }
        }

        [XmlElement("TcpResult")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DataMember]
        public string TcpResult { get; set; }

        [XmlIgnore]
        public bool TcpSuccess
        {
            get { return Success(TcpResult); }
        }

        [XmlIgnore]
        public bool HttpSupported
        {
            get
            {
                if (HttpSuccess)
                {
                    return true;
                }

                string details = HttpDetail;
                // A failed HTTP check still counts as supported when its detail is empty or
                // exactly "failed"; any other detail, such as in "F:::timeout", means not
                // supported.
                return string.IsNullOrEmpty(details) || details == HttpFailure;
            }
        }

        public static PingResultXml Deserialize(string s)
        {
            return (PingResultXml)XmlBusinessObjectBase.Deserialize(s, typeof(PingResultXml), false);
        }

        public string Details(string result)
        {
            // Only the text after the first separator is returned, so "S:::a:::b" gives "a:::b".
            if (string.IsNullOrEmpty(result) || result.IndexOf(Separator) == -1)
                throw new ArgumentException(string.Format("String should contain separator: {0}", Separator));
            return result.Substring(result.IndexOf(Separator) + Separator.Length);
        }

        public bool Success(string result)
        {
            if (string.IsNullOrEmpty(result) || result.IndexOf(Separator) == -1)
                throw new ArgumentException(string.Format("String should contain separator: {0}", Separator));
            string firstPart = result.Substring(0, result.IndexOf(Separator));

            // The match ignores case, so "s:::x" also counts as success, but a status such as
            // "SUCCESS" does not.
            return firstPart.ToUpperInvariant().CompareTo(SuccessString) == 0;
        }
    }
}

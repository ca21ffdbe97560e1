/*
 * A list of encoder commands serialized as EncCmdList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common
{
    [XmlType("EncCmdList")]
    [Serializable]
    public class XmlEncoderCommandList : List<XmlEncoderCommand>
    {
        /// <summary>
        /// Null, empty or unparsable XML gives a new empty list, because every deserialization
        /// exception is caught here.
        /// </summary>
        public static XmlEncoderCommandList Deserialize(string sXml)
        {
            if (!string.IsNullOrEmpty(sXml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(XmlEncoderCommandList));
                try
                {
                    using (StringReader sr = new StringReader(sXml))
                    {
                        return serializer.Deserialize(sr) as XmlEncoderCommandList;
                    }
                }
                catch(Exception)
                {
                     
                }
            }

            return new XmlEncoderCommandList();
        }

        /// <summary>
        /// Writing goes through SerializationHelper, not through the XmlSerializer that Deserialize
        /// uses.
        /// </summary>
        public string Serialize()
        {
            return SerializationHelper.SerializeToCompactXml(this, typeof (XmlEncoderCommandList));
        }
    }
}

/*
 * An encoder command id and a name string id, serialized as EncCmd; the uint id is stored in a
 * signed int element, so in the default unchecked context 4294967295 is written as -1 and reads
 * back unchanged.
 */
using System;
using System.Xml.Serialization;

namespace Lantedor.Archiver.Common
{
    [XmlType("EncCmd")]
    [Serializable]
    public class XmlEncoderCommand
    {
        [XmlElement("CmdId")]
        public int CommandIdSerializable { get; set; }

        [XmlIgnore]
        public uint CommandId
        {
            get { return (uint)CommandIdSerializable; }
            set { CommandIdSerializable = (int)value; }
        }

        [XmlElement("StrId")]
        public string CommandNameStringId { get; set; }

        public XmlEncoderCommand()
        {
        }
    }
}

using System.Xml.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlConfig
{
    /// <summary>
    /// Represents a configuration of a single Pelco camera.
    /// </summary>
    [XmlRoot("PelcoVideoXMLCfg")]
    public class PelcoVideoXmlConfigVideoXmlConfig
    {
        /// <summary>
        /// Initializes a new instance of the PelcoVideoEncoderConfig class.
        /// </summary>
        public PelcoVideoXmlConfigVideoXmlConfig()
        {
            this.PtzProtocol = 0;                                      // Pelco C protocol (0) or Pelco D protocol (1).
            this.Databit = 8;                                          // The number of data bit to be used in the communication with the camera.
            // The parity is stored as a uint code, and this default value means no parity bit.
            this.Parity = 78;                                          // No parity bit.
            this.Stopbit = 1;                                          // The number of stop bit to be used in the communication with the camera.
            this.Baudrate = 9600;                                      // The communication's baud rate.
            // 2 selects on/auto PTZ.
            this.PtzState = 2;                                         // The PTZ state (0 - off, 1 - on/manual, 2 - on/auto).
            this.Palette = string.Empty;                               // The palette to use (Only control pallets are available).
        }

        /// <summary>
        /// Gets or sets the ptz protocol.
        /// </summary>
        /// <value>The PTZ protocol.</value>
        [XmlElement("PTZ")]
        public uint PtzProtocol { get; set; }

        /// <summary>
        /// Gets or sets the databit.
        /// </summary>
        /// <value>The databit.</value>
        [XmlElement("Data")]
        public uint Databit { get; set; }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        /// <value>The parity.</value>
        [XmlElement("Parity")]
        public uint Parity { get; set; }

        /// <summary>
        /// Gets or sets the stopbit.
        /// </summary>
        /// <value>The stopbit.</value>
        [XmlElement("Stop")]
        public uint Stopbit { get; set; }

        /// <summary>
        /// Gets or sets the baudrate.
        /// </summary>
        /// <value>The baudrate.</value>
        [XmlElement("Baud")]
        public uint Baudrate { get; set; }

        /// <summary>
        /// Gets or sets the state of the PTZ state.
        /// </summary>
        /// <value>The state of the PTZ state.</value>
        [XmlElement("PTZState")]
        public uint PtzState { get; set; }

        /// <summary>
        /// Gets or sets the palette.
        /// </summary>
        /// <value>The palette.</value>
        [XmlElement("Pal")]
        public string Palette { get; set; }
    }
}

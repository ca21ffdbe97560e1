/*
 * Holds one video server's connection settings, converts them to and from an XML server element,
 * and keeps one SDK Engine per host and port in a static dictionary shared by all instances.
 * InitializeEngineDictionary must run first, since Parse, TryParse, Validate and NVR all reach
 * that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Lantedor.Sdk;
using LantedorPlugin.Helpers;

namespace LantedorPlugin.Models
{
    [Serializable]
    public class ServerModel
    {
        public const string XML_ROOT = "server";
        public const string XML_HOST = "host";
        public const string XML_IPHOST = "iphost";
        public const string XML_PORT = "port";
        public const string XML_USER = "username";
        public const string XML_PASSWORD = "password";
        public const string XML_URL = "url";
        private const ushort DEFAULT_PORT = 5500;

        public ServerModel()
            : this(false)
        {
        }

        public ServerModel(bool isNew)
        {
            // Port is kept as a string, so the ushort default becomes "5500" here; Parse later
            // overwrites it with the configured value.
            Port = DEFAULT_PORT.ToString();
            IsNew = isNew;
        }

        //to avoid creating an Engine object for each test connection, 
        // test connection uses an Engine with its unique ServerID, that has not been logged off.
        static Dictionary<string, Engine> _engineDict;
        /// <summary>
        /// Looks up the Engine under HostAndPort, so models with the same host and port text share
        /// one Engine; for example, "cam01" with "5500" maps to the key "cam01:5500". Returns null
        /// when nothing is registered under that key.
        /// </summary>
        public Engine NVR
        {
            get
            {
                Engine engine;
                if (_engineDict.TryGetValue(HostAndPort, out engine))
                {
                    return engine;
                }
                return null;
            }
            // Replaces the entry for HostAndPort, or adds one if none exists; the previous Engine
            // is logged off and disposed first only when it is non-null and connected.
            set
            {
                Engine engine;
                if (_engineDict.TryGetValue(HostAndPort, out engine))
                {
                    if (engine != null && engine.IsConnected)
                    {
                        engine.LogOff();
                        engine.Dispose();
                    }
                    _engineDict[HostAndPort] = value;
                }
                else
                {
                    _engineDict.Add(HostAndPort, value);
                }
            }
        }

        public string HostOrIP { get; set; }

        public string Port { get; set; }

        public string HostAndPort
        {
            get { return HostOrIP + ":" + Port; }
        }

        public string IPfromHost { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string TestResult { get; set; }

        public bool IsChanged { get; set; }

        public bool IsNew { get; set; }

        public bool IsConnected { get; set; }

        public XDocument ToXmlDocument()
        {
            return new XDocument(new XDeclaration("1.0", "utf-8", "yes"), ToXmlElement());
        }

        /// <summary>
        /// The URL goes into an attribute of host while the other fields become element text;
        /// StateMonitored is written, but Parse never reads it.
        /// </summary>
        public XElement ToXmlElement()
        {
            return new XElement(XML_ROOT,
                                      new XElement(XML_HOST, new XAttribute(XML_URL, HostOrIP)),
                                      new XElement(XML_IPHOST, IPfromHost),
                                      new XElement(XML_PORT, Port),
                                      new XElement(XML_USER, UserName),
                                      new XElement(XML_PASSWORD, Password),
                                      new XElement("StateMonitored", true)
                );
        }

        /// <summary>
        /// A missing element or url attribute throws a NullReferenceException, and a non-numeric
        /// port or one outside 0 to 65535 throws from ushort.Parse. Because the port round-trips
        /// through ushort, "05500" is stored as "5500".
        /// </summary>
        public static ServerModel Parse(XElement serverConfiguration)
        {
            Guard.ArgumentIsNotNull(serverConfiguration, "serverConfiguration");

            var host = serverConfiguration.Element(XML_HOST);
            var portEl = serverConfiguration.Element(XML_PORT);
            var userEl = serverConfiguration.Element(XML_USER);
            var ipEl = serverConfiguration.Element(XML_IPHOST);
            var passEl = serverConfiguration.Element(XML_PASSWORD);


            XAttribute urlAtt = host.Attribute(XML_URL);
            string hostOrIP = urlAtt.Value;
            ushort port = ushort.Parse(portEl.Value);
            var user = userEl.Value;
            var passw = passEl.Value;
            var iphost = ipEl.Value;

            var model = new ServerModel {HostOrIP = hostOrIP, Port = port.ToString(), IPfromHost = iphost, UserName = user, Password = passw};
            model.InitializeEngine();
            return model;
        }

        /// <summary>
        /// Turns any exception from Parse into a false result with a fixed message, after passing
        /// the exception to LantedorVideo.WriteToLog.
        /// </summary>
        public static bool TryParse(XElement serverConfiguration, out ServerModel model, out string errorMessage)
        {
            Guard.ArgumentIsNotNull(serverConfiguration, "serverConfiguration");

            errorMessage = string.Empty;
            model = null;
            var result = true;
            try
            {
                model = Parse(serverConfiguration);
            }
            catch (Exception ex)
            {
                result = false;
                errorMessage = "Unexpected situation was happened during parsing a server config.";
                LantedorVideo.WriteToLog(ex);
            }
            return result;
        }

        /// <summary>
        /// Two servers count as equal when their HostOrIP strings match exactly, whatever their
        /// Port or credentials; "cam01" on 5500 and "cam01" on 5600 compare equal.
        /// </summary>
        public static bool Equals(ServerModel server1, ServerModel server2)
        {
            Guard.ArgumentIsNotNull(server1, "server1");
            Guard.ArgumentIsNotNull(server2, "server2");
            return server1.HostOrIP == server2.HostOrIP;
        }

        public string GetIdString()
        {
            return string.Format("{0}", HostOrIP);
        }

        /// <summary>
        /// Runs the full parse, so a valid element also registers an Engine for its host and port
        /// even though the model is discarded.
        /// </summary>
        public static bool Validate(XElement serverConfiguration, out string errorMessage)
        {
            Guard.ArgumentIsNotNull(serverConfiguration, "serverConfiguration");
            ServerModel model = null;
            return TryParse(serverConfiguration, out model, out errorMessage);
        }

        /// <summary>
        /// Creates a new, empty dictionary, dropping the references to any Engines registered
        /// before.
        /// </summary>
        public static void InitializeEngineDictionary()
        {
            _engineDict = new Dictionary<string, Engine>();
        }

        /// <summary>
        /// Creates an Engine with ConnectionRetry set to 1 only when none is registered under
        /// HostAndPort, so an existing one is reused unchanged.
        /// </summary>
        public void InitializeEngine()
        {
            if (NVR == null)
            {
                NVR = new Engine { ConnectionRetry = 1 };
            }
        }
    }
}

// Stand-in for a real phone on USB: the simulated phone behind the FuseLib stand-ins. Its
// profile (an XML file named by SERVICETOOL_PHONE_PROFILE, default stubs/phone-profile.xml)
// gives the product family and the state it answers from; what is written changes the state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using FuseLib;

namespace Stubs.Phone
{
    /// <summary>
    /// The links a phone offers; the numbers are the connection types of the FUSE configuration
    /// ("PORT_ID:…&amp;port&amp;type ").
    /// </summary>
    public enum PhoneChannel
    {
        /// <summary>JSON-RPC text.</summary>
        Json = 4,

        /// <summary>Phonet/ISI frames.</summary>
        Isi = 5,
    }

    /// <summary>
    /// One simulated phone: its profile state and one dispatcher per protocol. Answers are
    /// added per server (see the *Server classes beside this file) in <see cref="AddServers"/>.
    /// </summary>
    public sealed partial class SimulatedPhone
    {
        /// <summary>
        /// Environment variable that names the profile file.
        /// </summary>
        public const string ProfileVariable = "SERVICETOOL_PHONE_PROFILE";

        private static readonly object CurrentLock = new object();
        private static SimulatedPhone current;
        private static string currentPath;

        private readonly IsiDispatcher isi;
        private readonly JsonRpcDispatcher jsonRpc;
        private readonly List<DtlConnectionIdentifier> connections = new List<DtlConnectionIdentifier>();

        private SimulatedPhone(string profilePath)
        {
            XmlDocument profile = new XmlDocument();
            profile.Load(profilePath);
            XmlElement root = profile.DocumentElement;
            if (root == null || root.Name != "Phone")
            {
                throw new InvalidDataException("The phone profile " + profilePath + " has no <Phone> element.");
            }

            this.Family = Attribute(root, "family", "Murzim");
            this.Port = int.Parse(Attribute(root, "port", "1"));
            this.Responding = bool.Parse(Attribute(root, "responding", "true"));
            this.State = new PhoneState();
            this.Profile = root;
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    this.State.Set(node.Name, node.InnerText.Trim());
                }
            }

            this.isi = new IsiDispatcher();
            this.jsonRpc = new JsonRpcDispatcher();
            this.AddServers();
            this.AddConnection(PhoneChannel.Isi, "ISI");
            this.AddConnection(PhoneChannel.Json, "JSON");
        }

        /// <summary>
        /// Gets the phone that is plugged in: the one of the profile the variable names now, or
        /// the default profile beside this assembly; null when that file does not exist.
        /// </summary>
        public static SimulatedPhone Current
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(ProfileVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetDirectoryName(typeof(SimulatedPhone).Assembly.Location), "phone-profile.xml");
                }

                path = Path.GetFullPath(path);
                lock (CurrentLock)
                {
                    if (path != currentPath)
                    {
                        current = File.Exists(path) ? new SimulatedPhone(path) : null;
                        currentPath = path;
                    }

                    return current;
                }
            }
        }

        /// <summary>
        /// Gets the product family: Murzim, Wezen or Papi.
        /// </summary>
        public string Family { get; private set; }

        /// <summary>
        /// Gets the USB port number of the phone's connections (one digit).
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Gets whether the phone answers; a phone that doesn't takes requests and never replies.
        /// </summary>
        public bool Responding { get; private set; }

        /// <summary>
        /// Gets the values the phone answers from.
        /// </summary>
        public PhoneState State { get; private set; }

        /// <summary>
        /// Gets the profile's root element, for servers that read lists of entries from it.
        /// </summary>
        public XmlElement Profile { get; private set; }

        /// <summary>
        /// Gets the ISI answers, by resource and message id.
        /// </summary>
        public IsiDispatcher Isi
        {
            get { return this.isi; }
        }

        /// <summary>
        /// Gets the JSON-RPC answers, by method name.
        /// </summary>
        public JsonRpcDispatcher JsonRpc
        {
            get { return this.jsonRpc; }
        }

        internal IList<DtlConnectionIdentifier> Connections
        {
            get { return this.connections; }
        }

        /// <summary>
        /// Handles one message from the PC and gives the replies in order, null for none.
        /// </summary>
        internal IList<byte[]> Handle(PhoneChannel channel, byte[] request)
        {
            if (!this.Responding)
            {
                return null;
            }

            lock (this.State)
            {
                switch (channel)
                {
                    case PhoneChannel.Isi:
                        return this.isi.Dispatch(request);
                    case PhoneChannel.Json:
                        byte[] reply = this.Uefi.Mode == PhoneMode.Os ? this.jsonRpc.Dispatch(request) : this.Uefi.Dispatch(request);
                        return reply == null ? null : new[] { reply };
                    default:
                        return null;
                }
            }
        }

        private static string Attribute(XmlElement element, string name, string defaultValue)
        {
            string value = element.GetAttribute(name);
            return value.Length == 0 ? defaultValue : value;
        }

        /// <summary>
        /// Registers every server's answers; a later server adds its line here.
        /// </summary>
        private void AddServers()
        {
            CommonServer.Register(this);
            PhoneInfoServer.Register(this);
            MtcServer.Register(this);
            EnoSwServer.Register(this);
            BootManagerServer.Register(this);
            FlashAppServer.Register(this);
            NvServer.Register(this);
            ChargingServer.Register(this);
            SelftestServer.Register(this);
            UserInterfaceServer.Register(this);
            ConnectionsServer.Register(this);
            SimServer.Register(this);
            DeviceControlServer.Register(this);
            CameraServer.Register(this);
            NtaServer.Register(this);
            MurzimOsServer.Register(this);
        }

        private void AddConnection(PhoneChannel channel, string name)
        {
            string configuration = string.Format(
                "MEDIA:USB PORT_ID:USB\\VID_0421&{0}&{1} FAMILY:{2}",
                this.Port,
                (int)channel,
                this.Family);
            this.connections.Add(new DtlConnectionIdentifier(
                this,
                channel,
                "USB " + name + " (port " + this.Port + ")",
                Guid.NewGuid().ToString("B").ToUpperInvariant(),
                configuration));
        }
    }
}

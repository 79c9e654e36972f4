/*
 * Finds a device's Fuse connections and turns them into connection objects, waiting for the device
 * to appear when needed. ChiDeviceStartup is the entry point and must be initialized before
 * WaitDeviceReady, ParseConfigurationString or GetExistingConnection, each of which hands its work
 * to a FuseClient. FuseClient walks the connection identifier collection and reads each entry's
 * product presence. It learns each entry's port and channel type by opening a short-lived
 * connection and parsing the PORT_ID part of its configuration string. When no match exists yet,
 * WaitDeviceReady blocks on a semaphore that the presence callback releases once a connection on
 * the port and type stored by GetExistingConnections becomes present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;

using Nokia.Chi;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.FuseAdaptation;
using Nokia.Marvin.Utilities;
using FuseLib;

namespace Nokia.Chi.Product.DeviceStartup.Fuse
{
    //this class contains all the necessary connections.
    public class DeviceConnections
    {
        /// <summary>
        /// Each channel keeps its Chi connection together with the DtlConnection it was built on;
        /// WaitDeviceReady sets both members of a pair together and leaves a pair null when no
        /// present connection of that type is on the port.
        /// </summary>
        public IChiConnection ChiIsiConnection { get; set; }
        public DtlConnection dtlConnectionIsi { get; set; }

        public IChiConnection ChiJsonConnection { get; set; }
        public DtlConnection dtlConnectionJson { get; set; }

        public IChiConnection ChiDiagConnection { get; set; }
        public DtlConnection dtlConnectionDiag { get; set; }

        /// <summary>
        /// Every pair starts null, so callers must check each channel before using it.
        /// </summary>
        public DeviceConnections()
        {
            ChiIsiConnection = null;
            dtlConnectionIsi = null;

            ChiJsonConnection = null;
            dtlConnectionJson = null;

            ChiDiagConnection = null;
            dtlConnectionDiag = null;
        }
    }

    //this class contains all the device status
    public class DeviceStatus:DeviceConnections
    {
        public string Psn { get; set; }
        public string TestServerVersion { get; set; }
        public DateTime ReleaseDate { get; set; }
        public string TestServerVersionComment { get; set; }

        /// <summary>
        /// These details start as empty strings and DateTime.MinValue until a caller assigns them.
        /// </summary>
        public DeviceStatus()
        {
            Psn = String.Empty;
            TestServerVersion = String.Empty;
            ReleaseDate = new DateTime();
            TestServerVersionComment = String.Empty;
        }
    }

    //This class contains all the connection details
    public class ConnectionInfo 
    {
        /// <summary>
        /// Port number and channel type come from the digits parsed out of the PORT_ID
        /// configuration value; Identifier is the Fuse identifier later used to open the real
        /// connection.
        /// </summary>
        public int PortID { get; set; }
        public DtlConnectionIdentifier Identifier { get; set; }
        public ConnectionIdEnum ConnectionType { get; set; }

        /// <summary>
        /// These defaults mean "nothing found": GetExistingConnection returns such an instance when
        /// no entry matches, and callers detect it by its UNKNOWN type.
        /// </summary>
        public ConnectionInfo()
        {
            PortID = 0;
            Identifier = null;
            ConnectionType = ConnectionIdEnum.UNKNOWN;
        }

        /// <summary>
        /// Tells whether the connection is on the wanted port; 65535 means all ports.
        /// </summary>
        public bool IsOnPort(int portId)
        {
            return PortID == portId || portId == 65535;
        }
    }

    /// <summary>
    /// Each value equals the digit in the last '&amp;'-separated part of a PORT_ID value, so a
    /// final part of 5 maps to ISI; digits with no name here still cast to an unnamed enum value.
    /// </summary>
    public enum ConnectionIdEnum
    {
        UNKNOWN = 0,
        JSON = 4,
        ISI = 5,
        DIAG = 6
    }
    /// <summary>
    /// This interface allows to create connections to device when it is available and gets response back regarding device status.
    /// </summary>
    public interface IChiDeviceStartup : IInitializable, IReleasable
    {

        /// <summary>
        /// How long until the operation is considered to have failed for the implementation of the 
        /// IChiDeviceStartup.
        /// </summary>
        TimeSpan ConfigureTimeout { get; set; }

        /// <summary>
        /// This method waits for device to appear and creates the connections to it.
        /// </summary>
        /// <returns>Returns device connections.</returns>
        DeviceConnections WaitDeviceReady(int portId, ConnectionIdEnum connectionType, TimeSpan timeOut);

        /// <summary>
        /// This method parses the connection configuration string of the input connection object.
        /// </summary>
        /// <returns>Returns port Id</returns>
        string ParseConfigurationString(string configuration,ref int portId, ref ConnectionIdEnum connectionType);

        /// <summary>
        /// This method searches existing connection in an existing PC environment and returns first expected connection
        /// </summary>
        /// <returns>ConnectionInfo type containing connection found</returns>
        ConnectionInfo GetExistingConnection(int portID, ConnectionIdEnum connectionType);
    }

    public class ChiDeviceStartup : IChiDeviceStartup
    {
        static readonly Dictionary<String, ChiDeviceStartup> ChiDeviceStartupInstances = new Dictionary<String, ChiDeviceStartup>();
        /// <summary>
        /// Lock shared by CreateInstance and ReleaseInstance; each waits up to 5000 ms for it and
        /// throws SimultaneousResourceHandlingException if another caller still holds it.
        /// </summary>
        static readonly Object ChiDeviceStartupInstancesFlagLock = new Object();

        /// <summary>
        /// These two flags gate every public call: Initialize sets initialized, while Release sets
        /// released and clears initialized.
        /// </summary>
        private Boolean released = false;
        private Boolean initialized = false;

        private MarvinTraceSource trace;

        private FuseClient fuseClient;

        /// <summary>
        /// Defaults to 5 seconds; WaitDeviceReady takes its own timeout argument instead of reading
        /// this value.
        /// </summary>
        private TimeSpan myTimeout = new TimeSpan(0,0,5);

        /// <summary>
        /// The constructor is protected, so instances come from CreateInstance; the trace source is
        /// named after this class's namespace.
        /// </summary>
        protected ChiDeviceStartup()
        {
            var declaringType = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(declaringType.DeclaringType.Namespace);
        }

        /// <summary>
        /// Release keeps all resources while this count is above zero.
        /// </summary>
        private int ReferenceCount
        {
            get;
            set;
        }

        public static IChiDeviceStartup CreateInstance()
        {
            // Waits at most 5000 ms for the lock instead of blocking forever.
            if (!Monitor.TryEnter(ChiDeviceStartupInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            ChiDeviceStartup newInstance = new ChiDeviceStartup();

            Monitor.Exit(ChiDeviceStartupInstancesFlagLock);

            return newInstance;
        }

        /// <summary>
        /// Creates the FuseClient that the other calls rely on; a second call on an initialized
        /// instance does nothing, and a call after Release throws ObjectDisposedException.
        /// </summary>
        public void Initialize()
        {
            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            if (IsInitialized())
            {
                return;
            }
            fuseClient = new FuseClient();
            this.initialized = true;
        }

        internal virtual Boolean IsReleased()
        {
            return released;
        }

        internal virtual Boolean IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// The lock check in ReleaseInstance runs first, so a lock timeout throws before anything
        /// is freed. With no outstanding references, the trace source and FuseClient (its held
        /// connection and semaphore) are then dropped, and the flags flip so that later calls are
        /// refused.
        /// </summary>
        protected virtual void Release(Boolean releasing)
        {
            if (IsReleased())
            {
                return;
            }

            ReleaseInstance();

            if (ReferenceCount > 0)
            {
                return;
            }

            trace = null;

            fuseClient.FuseClientRelease();
            fuseClient = null;

            released = true;
            initialized = false;
        }

        /// <summary>
        /// Only takes and drops the shared lock, so its effect is to throw when another thread
        /// holds that lock for more than 5000 ms.
        /// </summary>
        private static void ReleaseInstance()
        {
            if (!Monitor.TryEnter(ChiDeviceStartupInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            Monitor.Exit(ChiDeviceStartupInstancesFlagLock);
        }
        /// <summary>
        /// Logs before Release(true), because that call clears the trace source.
        /// </summary>
        public void Release()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            Release(true);
            GC.SuppressFinalize(this);
        }

        public TimeSpan ConfigureTimeout
        {
            get
            {
                trace.TraceInformation("{0} get called.", MethodBase.GetCurrentMethod().Name);
                return myTimeout;
            }
            set
            {
                trace.TraceInformation("{0} set called.", MethodBase.GetCurrentMethod().Name);
                // Only strictly positive values are kept: TimeSpan.Zero falls to the else branch
                // and throws just as a negative value does, leaving the previous timeout in place.
                if (value > new TimeSpan(0, 0, 0))
                {
                    myTimeout = value;
                    trace.TraceInformation("Device Startup Timeout: " + myTimeout);
                    Console.WriteLine("Device Startup timeout: " + myTimeout);
                }
                else
                {
                    trace.TraceError("Device Startup: Configure timeout does not allow negative ConfigureTimeout: " + value);
                    throw new System.IO.InvalidDataException("Device Startup: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// Waits the device ready. 
        /// Method is synchronous, it returns when the device is ready and throws when timeOut has occurred
        /// </summary>
        /// <param name="portId">The port identifier.(unsigned short) 65535 means all ports.</param>
        /// <param name="timeOut">The time out.</param>
        /// <returns></returns>
        /// <remarks>
        /// For all Psns: portId is 65535
        /// </remarks>
        public DeviceConnections WaitDeviceReady(int portId, ConnectionIdEnum connectionType, TimeSpan timeOut)
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized."); 
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // A fresh FuseClient replaces the one made by Initialize, so the wait targets and
            // semaphore used below belong to this client.
            fuseClient = new FuseClient();
            Boolean exist = false;
            
            DeviceConnections deviceConnections = new DeviceConnections();
            // Returns every present connection whatever its port or type; the arguments only
            // record the wait targets that the presence callback checks.
            ConnectionInfo[] info = fuseClient.GetExistingConnections(portId, connectionType);
 
            // This first pass only decides whether a connection of the requested type is already
            // on the port. For example, port 65535 and ISI with a present ISI entry on port 1 sets
            // exist and skips the wait.
            foreach (ConnectionInfo i in info)
            {
                if (i.ConnectionType == connectionType)
                {
                    // With the "all ports" value, any connection of the wanted type counts as found.
                    if (i.IsOnPort(portId))
                    {
                        exist = true;
                    }                
                }
            }
            if (!exist)
            {
                // Registration comes before the wait so that presence events can release the
                // semaphore; a release that lands before WaitOne starts stays pending in the
                // semaphore's count.
                fuseClient.FuseClientRegister();
                // eventWait returns false when timeOut passes without a signal, and that case is
                // turned into an ArgumentException.
                exist = fuseClient.eventWait(timeOut);
                if (!exist)
                {
                    trace.TraceError("WaitDeviceReady: Timeout: Fuse connection wait failed during startup!");
                    throw new System.ArgumentException("WaitDeviceReady: Timeout: Fuse connection wait failed during startup!");
                }
                // The list is read again because the device that signalled was not present in the
                // first read.
                info = fuseClient.GetExistingConnections(portId, connectionType);
            }
            if (info.Length > 0)
            {
                trace.TraceInformation("{0} Device connections found, count{1}.", MethodBase.GetCurrentMethod().Name,info.Length);
                // Every present channel type on the port is opened, not only the requested one:
                // with port 65535 and present JSON and ISI entries, both become connections.
                foreach (ConnectionInfo i in info)
                {
                    // Creation requires a port match; at most one connection of each type is kept.
                    if (deviceConnections.ChiIsiConnection == null && i.ConnectionType == ConnectionIdEnum.ISI && i.IsOnPort(portId))
                    {
                        DtlConnection dtlConnectionIsi;
                        // CreateFuseConnection returns the Chi wrapper and passes back the
                        // underlying DtlConnection through out; both are stored so the caller can
                        // release them together.
                        deviceConnections.ChiIsiConnection = this.fuseClient.CreateFuseConnection(i.Identifier, out dtlConnectionIsi);
                        deviceConnections.dtlConnectionIsi = dtlConnectionIsi;
                        trace.TraceInformation("Chi ISI connection created.");
                    }
                    else if (deviceConnections.ChiJsonConnection == null && i.ConnectionType == ConnectionIdEnum.JSON && i.IsOnPort(portId))
                    {
                        DtlConnection dtlConnectionJson;
                        deviceConnections.ChiJsonConnection = this.fuseClient.CreateFuseConnection(i.Identifier, out dtlConnectionJson);
                        deviceConnections.dtlConnectionJson = dtlConnectionJson;
                        trace.TraceInformation("Chi Json connection created.");
                    }
                    else if (deviceConnections.ChiDiagConnection == null && i.ConnectionType == ConnectionIdEnum.DIAG && i.IsOnPort(portId))
                    {
                        DtlConnection dtlConnectionDiag;
                        deviceConnections.ChiDiagConnection = this.fuseClient.CreateFuseConnection(i.Identifier, out dtlConnectionDiag);
                        deviceConnections.dtlConnectionDiag = dtlConnectionDiag;
                        trace.TraceInformation("Chi Diag connection created.");
                        
                    }
                }
            }
            // If the list held no entries on the port, every pair in the result is still null.
            return deviceConnections;
        }

        /// <summary>
        /// This method parses the connection configuration string of the input connection object.
        /// </summary>
        /// <returns>Returns port Id</returns>
        public string ParseConfigurationString(string configuration, ref int portId, ref ConnectionIdEnum connectionType)
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            // FuseClient does the parsing and resets both ref values before it reads them.
            return fuseClient.ParseConfigurationString(configuration, ref portId, ref connectionType);
        }

        /// <summary>
        /// This method searches existing connection in an existing PC environment and returns first expected connection
        /// </summary>
        /// <returns>ConnectionInfo type containing connection found</returns>
        public ConnectionInfo GetExistingConnection(int portID, ConnectionIdEnum connectionType)
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            // Returns a default ConnectionInfo with UNKNOWN type when nothing matches.
            return fuseClient.GetExistingConnection(portID, connectionType);
        }
        
    }

    partial class FuseClient
    {
        #region Class Variables
        private FuseLib.FuseLoader fuseLoader;
        private FuseLib.Detection fuseDetection;
        private FuseLib.ProductPresence fuseProductPresence;
        private FuseLib.ConnectionServices connectionServices;
        /// <summary>
        /// dtlConnection, identifier and myChiFuseConnection hold the single connection that the
        /// parameterless ReleaseFuseConnection tears down.
        /// </summary>
        private FuseLib.DtlConnection dtlConnection;
        private FuseLib.DtlConnectionIdentifier identifier;
        private IChiFuseConnection myChiFuseConnection;
        /// <summary>
        /// Created with a count of 0 and a maximum of 1: the presence callback releases it and
        /// eventWait takes it.
        /// </summary>
        Semaphore eventWaitSemaphore;
        /// <summary>
        /// Port and type recorded by GetExistingConnections; the presence callback reads them to
        /// decide whether a newly present device is the one being waited for.
        /// </summary>
        private ConnectionIdEnum connectionTypeWait;
        private int connectionPortIdWait;
        #endregion

        #region FuseClient
        /// <summary>
        /// Builds connection services, detection and product presence from one loader. No event
        /// handlers are attached here, and the semaphore starts empty, so eventWait blocks until a
        /// presence callback releases it.
        /// </summary>
        public FuseClient()
        {
            fuseLoader = new FuseLib.FuseLoader();
            Console.WriteLine("Fuse loader created");
            connectionServices = (FuseLib.ConnectionServices)fuseLoader.CreateConnectionServices();
            fuseDetection = fuseLoader.CreateDetection();
            fuseProductPresence = fuseDetection.ProductPresence;
            Console.WriteLine("Fuse components created with Fuse loader");
            eventWaitSemaphore = new Semaphore(0, 1);
        }
        #endregion

        #region FuseLib

        #region Fuse callbacks

        /// <summary>
        /// Registering each newly added connection for presence events lets a device plugged in
        /// after startup still trigger the presence callback.
        /// </summary>
        private void connectionServices_OnConnectionAdded(
         FuseLib.DtlConnectionIdentifier pIDtlConnectionIdentifier)
        {
            Console.WriteLine("--> Connection added event received: " +
              pIDtlConnectionIdentifier.FriendlyName + " was added");
            this.RegisterToProductPresence(pIDtlConnectionIdentifier);
        }

        private void connectionServices_OnConnectionRemoved(
          FuseLib.DtlConnectionIdentifier pIDtlConnectionIdentifier)
        {
            Console.WriteLine("--> Connection removed event received: " +
              pIDtlConnectionIdentifier.FriendlyName + " was removed");
        }

        private void connectionServices_OnConnectionOrderChanged()
        {
            Console.WriteLine("--> Connection order changed event received");
        }

        private void connectionServices_OnConnectionModified(
          FuseLib.DtlConnectionIdentifier pIDtlConnectionIdentifier)
        {
            Console.WriteLine("--> Connection modified event received: " +
              pIDtlConnectionIdentifier.FriendlyName + " was modified");
        }

        /// <summary>
        /// Only a "present" state can wake the waiter, and only if a present connection now matches
        /// the stored port and type. A not-found result has UNKNOWN type, so it passes the check
        /// only when UNKNOWN is itself the wait type.
        /// </summary>
        private void fuseProductPresence_OnProductPresenceChanged(
          FuseLib.DtlConnectionIdentifier pIDtlConnectionIdentifier,
          FuseLib.EnumDtlProductPresenceState eDtlProductPresenceState)
        {
            string state = "not present";
            if (eDtlProductPresenceState == EnumDtlProductPresenceState.eDtlProductStatePresent)
            {
                state = "present";
                ConnectionInfo info = GetExistingConnection(connectionPortIdWait, connectionTypeWait);
                if (info.ConnectionType == connectionTypeWait)
                {
                    // The semaphore has a maximum count of 1, so a signal already pending is kept
                    // as it is.
                    try
                    {
                        eventWaitSemaphore.Release();
                    }
                    catch (SemaphoreFullException)
                    {
                    }
                }
            }
            else if (eDtlProductPresenceState == FuseLib.EnumDtlProductPresenceState.eDtlProductStateUnknown)
            {
                state = "unknown";
            }

            Console.WriteLine("--> Product presence event received: " +pIDtlConnectionIdentifier.FriendlyName + " is " + state);
        }
        #endregion

        /// <summary>
        /// The identifier collection is indexed from 1 to Count, as in the other loops here.
        /// </summary>
        private void RegisterToProductPresences()
        {
            ConnectionIdentifiers connectionIdentifiers = this.connectionServices.ConnectionIdentifiers;
            for (int nIndex = 1; nIndex <= connectionIdentifiers.Count; nIndex++)
            {
                RegisterToProductPresence(connectionIdentifiers[nIndex]);
            }
        }

        private void RegisterToProductPresence(DtlConnectionIdentifier connectionIdentifier)
        {
            this.fuseProductPresence.RegisterToProductPresenceEvents(connectionIdentifier);
            Console.WriteLine("Registered to Fuse product presence: " + connectionIdentifier.FriendlyName);
        }

        //Get current list of connections
        //This plus product present events solve product presences for all existing connections at startup
        public ConnectionInfo[] GetExistingConnections(int portID, ConnectionIdEnum connectionIdentifier)
        {
            try
            {
                ConnectionInfo[] existingConnection = new ConnectionInfo[0];
                // Stores the port and type that the presence callback later matches against.
                connectionTypeWait = connectionIdentifier;
                connectionPortIdWait = portID;
                // An empty collection returns the empty array before either pass runs.
                if (connectionServices.ConnectionIdentifiers.Count == 0)
                {
                    Console.WriteLine("No configured connections found");
                    return existingConnection; //empty connection
                }
                
                // Two passes: the first counts present connections to size the array, and the
                // second fills it.
                int returnCount = 0;
                int index;
                FuseLib.EnumDtlProductPresenceState eDtlProductPresenceState;

                //try to get amount of existing connections
                for (index = 1; index <= connectionServices.ConnectionIdentifiers.Count; index++)
                {
                    eDtlProductPresenceState =
                    this.fuseDetection.ProductPresence.ReadProductPresence(connectionServices.ConnectionIdentifiers[index]);

                    if (eDtlProductPresenceState == FuseLib.EnumDtlProductPresenceState.eDtlProductStatePresent)
                    {
                        returnCount = returnCount+1;
                    }
                }
                
                //creating return values struct
                existingConnection = new ConnectionInfo[returnCount];
                //get the latest created connection first
                for (index = connectionServices.ConnectionIdentifiers.Count; index > 0; index--)
                { 
                    eDtlProductPresenceState =
                    this.fuseDetection.ProductPresence.ReadProductPresence(connectionServices.ConnectionIdentifiers[index]);

                    if (eDtlProductPresenceState == FuseLib.EnumDtlProductPresenceState.eDtlProductStatePresent)
                    {
                        // Filling from the highest index down with --returnCount still leaves the
                        // array in collection order. With identifiers 1 and 3 present, the count
                        // is 2, index 3 goes to slot 1 and index 1 goes to slot 0.
                        existingConnection[--returnCount] = GetConnectionInfo(connectionServices.ConnectionIdentifiers[index]);
                    }
                }

                return existingConnection;
            }
            catch (Exception)
            {
                // Any failure, including one from opening or parsing a connection, is rethrown as
                // an ArgumentException with a fixed message.
                throw new System.ArgumentException("Connection reading failed");
            }
        }

        //Get first expected connection from existing connections
        public ConnectionInfo GetExistingConnection(int portID, ConnectionIdEnum connectionType)
        {
            // Stays at the default (port 0, UNKNOWN) when no present connection matches.
            ConnectionInfo existingConnection = new ConnectionInfo();
            try
            {
                if (connectionServices.ConnectionIdentifiers.Count == 0)
                {
                    Console.WriteLine("No configured connections found");
                }
                for (int index = 1; index <= connectionServices.ConnectionIdentifiers.Count; index++)
                {
                    FuseLib.EnumDtlProductPresenceState eDtlProductPresenceState =
                    this.fuseDetection.ProductPresence.ReadProductPresence(connectionServices.ConnectionIdentifiers[index]);

                    if (eDtlProductPresenceState == FuseLib.EnumDtlProductPresenceState.eDtlProductStatePresent)
                    {
                        // GetConnectionInfo briefly opens each present identifier to learn its
                        // port and type, so the search opens one connection per present entry up
                        // to the match.
                        ConnectionInfo info = GetConnectionInfo(connectionServices.ConnectionIdentifiers[index]);
                        if (info.ConnectionType != ConnectionIdEnum.UNKNOWN)
                        {
                            // The first present connection in collection order on the wanted port
                            // (or any port) with the wanted type wins.
                            if (info.IsOnPort(portID))
                            {
                                if (info.ConnectionType == connectionType)
                                {
                                    existingConnection = info;
                                    Console.WriteLine("Connection found: portID:{0}, connectionType:{1}", existingConnection.PortID, existingConnection.ConnectionType);
                                    break;
                                }
                            }
                        }
                    }
                }

                return existingConnection;
            }
            catch (Exception)
            {
                throw new System.ArgumentException("Connection reading failed");
            }
        }



        //get device configuration based on connection object
        public string GetDtlConfiguration(IChiConnection chiConnection)
        {
            // A null connection yields an empty configuration, which later parsing treats as
            // having no PORT_ID.
            string configuration = string.Empty;
            if (chiConnection != null)
            {
            
                // The cast assumes a Fuse-backed connection; any other IChiConnection throws
                // InvalidCastException.
                IChiFuseConnection connection = (IChiFuseConnection)chiConnection;
                configuration = connection.GetDtlConnection().GetConfiguration();
            }

            Console.WriteLine("Configuration of connection: {0}",configuration);
            return configuration;
        }
        
        //Create new connection object and identify it 
        private ConnectionInfo GetConnectionInfo(DtlConnectionIdentifier identifier)
        {
            string portId = string.Empty;
            ConnectionInfo connectInfo = new ConnectionInfo();
            // Opens a temporary connection only to read its configuration; ReleaseFuseConnection
            // below closes whatever connection the client fields hold.
            var connection = this.CreateFuseConnection(identifier);
            string configuration = GetDtlConfiguration(connection);
            if (configuration.Contains("PORT_ID:"))
            {
                // Keeps the text from PORT_ID: up to but not including the last character, then
                // takes the value up to the first space. For example, "PORT_ID:A&1&5 X" gives
                // "A&1&5".
                configuration = configuration.Substring(configuration.IndexOf("PORT_ID:"), configuration.Length - 1 - configuration.IndexOf("PORT_ID:"));
                portId = configuration.Substring("PORT_ID:".Length, configuration.IndexOf(" ") - "PORT_ID:".Length);
                Console.WriteLine("Port ID parsed: {0}", portId);
                string[] separators = portId.Split('&');
                // Only the first character of each of the last two '&' parts is read, minus 48 for
                // ASCII '0': "A&1&5" gives type 5 (ISI) and port 1. The value needs at least two
                // parts and a space after it before the final character, or the indexing or
                // Substring throws.
                connectInfo.ConnectionType = (ConnectionIdEnum)(separators[separators.Length - 1][0] - 48);
                connectInfo.PortID = separators[separators.Length - 2][0] - 48; //convert from ascii
                connectInfo.Identifier = identifier;
                Console.WriteLine("portID configuration: portID:{0},ConnectionType:{1}", connectInfo.PortID, connectInfo.ConnectionType);
            }

            this.ReleaseFuseConnection();
            return connectInfo;
        }
        //Parse 
        public string ParseConfigurationString(string configuration,ref int portId,ref ConnectionIdEnum connectionType)
        {
            string port = string.Empty;
            // Both ref values are reset first, so a configuration without PORT_ID returns an empty
            // string with port 0 and UNKNOWN type.
            portId = 0;
            connectionType = ConnectionIdEnum.UNKNOWN;
            if (configuration.Contains("PORT_ID:"))
            {
                configuration = configuration.Substring(configuration.IndexOf("PORT_ID:"), configuration.Length - 1 - configuration.IndexOf("PORT_ID:"));
                // Uses the same trimming and digit reading as GetConnectionInfo, with the same
                // requirements on the value's shape.
                port = configuration.Substring("PORT_ID:".Length, configuration.IndexOf(" ") - "PORT_ID:".Length);
                Console.WriteLine("Port ID parsed: {0}", port);
                string[] separators = port.Split('&');
                connectionType = (ConnectionIdEnum)(separators[separators.Length - 1][0] - 48);
                portId = separators[separators.Length - 2][0] - 48; //convert from ascii
                Console.WriteLine("portID configuration: portID:{0},ConnectionType:{1}", port, connectionType);
            }

            // Returns the raw PORT_ID value, such as "A&1&5", and not the numeric port, which goes
            // out through portId.
            return port;
        }

        //Event handling for device detection
        public Boolean eventWait(TimeSpan timeOut)
        {
            // True means a presence callback released the semaphore within timeOut, and false
            // means the time ran out; a successful wait consumes the signal.
            Boolean timeout = eventWaitSemaphore.WaitOne(timeOut);
            return timeout;
        }

        /// <summary>
        /// Closes the connection held in the fields in order: disconnect from the medium, detach,
        /// release the identifier and DTL COM objects, then release the Chi wrapper. It does
        /// nothing when no DTL connection is held.
        /// </summary>
        private void ReleaseFuseConnection()
        {
            if (dtlConnection != null)
            {
                dtlConnection.DisconnectFromMedia();
                dtlConnection.Detach();
                ChiFuseConnection.ReleaseComObject(identifier);
                identifier = null;
                ChiFuseConnection.ReleaseComObject(dtlConnection);
                dtlConnection = null;
                myChiFuseConnection.Release();
            }
        }
        /// <summary>
        /// Performs the same teardown for a connection the caller owns; the ref parameters let it
        /// null the caller's variables, and all three are left untouched when dtlConnection is
        /// null.
        /// </summary>
        public void ReleaseFuseConnection(ref DtlConnectionIdentifier identifier, 
            ref DtlConnection dtlConnection, ref IChiFuseConnection chiFuseConnection)
        {
            if (dtlConnection != null)
            {
                dtlConnection.DisconnectFromMedia();
                dtlConnection.Detach();
                ChiFuseConnection.ReleaseComObject(identifier);
                identifier = null;
                ChiFuseConnection.ReleaseComObject(dtlConnection);
                dtlConnection = null;
                chiFuseConnection.Release();
                chiFuseConnection = null;
            }
        }
        /// <summary>
        /// After this call the semaphore is disposed, so eventWait can no longer be used on this
        /// client.
        /// </summary>
        public void FuseClientRelease()
        {
            ReleaseFuseConnection();
            eventWaitSemaphore.Dispose();
        }



        #endregion
    }
}

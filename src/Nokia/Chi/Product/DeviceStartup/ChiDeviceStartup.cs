/*
 * Gives each product connection one shared, reference-counted device-startup object, which reads
 * the device's operating state over ISI messaging and reports whether the device is ready.
 * CreateInstance looks up or creates the instance for a connection id in a static dictionary and
 * increments its count. Release decrements that count, and only the last release frees the
 * messaging object. Initialize must succeed before ReadDeviceState or DeviceReady, because it
 * creates the messaging used to send the state query. DeviceReady gathers the test server version
 * and PSN, then calls ReadDeviceState repeatedly until the current and target states match or its
 * timeout runs out. The static Fuse helpers print product presence to the console and work only
 * through the static Fuse fields.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.RD.MessageAPI.Mtc;
using Nokia.Chi.Product.Information;
using Nokia.Marvin.Utilities;
using FuseLib;

namespace Nokia.Chi.Product.DeviceStartup
{
    /// <summary>
    /// Main class
    /// </summary>
    public class ChiDeviceStartup : IChiDeviceStartup
    {
        #region Private stuff copied from template
        /// <summary>
        /// Maps a connection id to the single instance shared by every caller of CreateInstance for
        /// that id; it is read and changed only while ChiDeviceStartupInstancesFlagLock is held.
        /// </summary>
        private static readonly Dictionary<string, ChiDeviceStartup> ChiDeviceStartupInstances;
        /// <summary>
        /// Lock taken with a 5000 ms Monitor.TryEnter in CreateInstance and ReleaseInstance, so a
        /// caller that waits longer gets SimultaneousResourceHandlingException instead of blocking
        /// indefinitely.
        /// </summary>
        private static readonly object ChiDeviceStartupInstancesFlagLock;

        /// <summary>
        /// ChiConnection object.
        /// </summary>
        private IChiConnection ChiConn = null;
        /// <summary>
        /// Stays null until InitializeMessaging succeeds, and is set back to null when the last
        /// reference is released or when Initialize fails.
        /// </summary>
        private IChiMessaging iChiMessaging = null;
        /// <summary>
        /// Set only by the last Release; once true, Initialize throws ObjectDisposedException and
        /// Release returns at once.
        /// </summary>
        private bool released = false;
        private bool initialized = false;
        /// <summary>
        /// Dictionary key used by Release to find this instance; it is cleared to empty after the
        /// last release.
        /// </summary>
        private string connectionId = string.Empty;
        private MarvinTraceSource trace;

        #endregion Private stuff copied from template

        /// <summary>
        /// Temporary method to show connection state
        /// </summary>
        /// <param name="connection"></param>
        private static void ShowConnectionState(DtlConnectionIdentifier connection)
        {
            // Each of the three presence states gets its own console line; any other value prints
            // nothing.
            EnumDtlProductPresenceState state = detection.ProductPresence.ReadProductPresence(connection);
            switch (state)
            {
                case EnumDtlProductPresenceState.eDtlProductStateNotPresent:
                    {
                        Console.WriteLine(connection.FriendlyName + ": product not present");
                        break;
                    }
                case EnumDtlProductPresenceState.eDtlProductStatePresent:
                    {
                        try
                        {
                            // Reads all identity fields in one call, but only the product type and
                            // code are printed.
                            ProductIdentity productIdentification =
                                detection.ProductIdentification.ReadProductIdentity(connection, (uint)EnumProductIdentification.eProductIdentificationAll);
                            Console.WriteLine(connection.FriendlyName + ": product is present, type: " +
                                              productIdentification.GetIdentityValue(EnumProductIdentification.eProductIdentificationProductType) +
                                              " code: " +
                                              productIdentification.GetIdentityValue(EnumProductIdentification.eProductIdentificationProductCode));
                        }
                        catch (Exception)
                        {
                            // A failed identification is caught, so presence is still reported and
                            // the event handler does not throw.
                            Console.WriteLine(connection.FriendlyName + ": product is present, identification failed");
                        }
                        break;
                    }
                case EnumDtlProductPresenceState.eDtlProductStateUnknown:
                    {
                        Console.WriteLine(connection.FriendlyName + ": product presence unknown");
                        break;
                    }
            }
        }


        #region Test Event Handlers
        /// <summary>
        ///     Event handler for handling the OnConnectionAddedEvent event of Fuse
        ///     events presented by ConnectionServices
        /// </summary>
        /// <param name="pIDtlConnectionIdentifier"></param>
        private static void connectionServices_OnConnectionAdded(DtlConnectionIdentifier pIDtlConnectionIdentifier)
        {
            Console.WriteLine("--> Connection added event received: " + pIDtlConnectionIdentifier.FriendlyName +
                              " was added");
            // Registers for presence events before printing the state, so the new connection is
            // watched even if printing fails.
            RegisterToProductPresence(pIDtlConnectionIdentifier);
            ShowConnectionState(pIDtlConnectionIdentifier);
        }

        /// <summary>
        ///     Registers to product presence events from all connections
        /// </summary>
        private static void RegisterToProductPresences()
        {
            ConnectionIdentifiers connections = connectionServices.ConnectionIdentifiers;
            // Indexes run from 1 through Count inclusive, so the loop expects the collection to be
            // indexed from 1; for three connections it visits 1, 2 and 3.
            for (int i = 1; i <= connections.Count; i++)
            {
                RegisterToProductPresence(connections[i]);
            }
        }
        /// <summary>
        ///     Registers to product presence events for the connection identified by
        ///     pIDtlConnectionIdentifier
        /// </summary>
        /// <param name="connectionIdentifier"></param>
        private static void RegisterToProductPresence(DtlConnectionIdentifier connectionIdentifier)
        {
            // Uses the shared static fuseProductPresence, so every registration goes through one
            // presence object.
            fuseProductPresence.RegisterToProductPresenceEvents(connectionIdentifier);
            System.Console.WriteLine("Registered to Fuse product presence: " + connectionIdentifier.FriendlyName);
        }
        #endregion

        #region Fuse variables

        /// <summary>
        ///     Load object from Fuse Library
        /// </summary>
        private static FuseLoader fuseLoader = null;

        /// <summary>
        ///     Detection object from Fuse Library
        /// </summary>
        private static Detection detection = null;

        /// <summary>
        ///     Connection servives object from Fuse Library
        /// </summary>
        private static ConnectionServices connectionServices = null;

        /// <summary>
        ///     DtlConnection object from Fuse Library
        /// </summary>
        private static DtlConnection dtlConnection = null;

        /// <summary>
        ///     Product presence variable
        /// </summary>
        private static ProductPresence fuseProductPresence = null;

        #endregion
        /// <summary>
        /// Constructor (copied from template)
        /// </summary>
        /// <param name="ChiConnection">ChiConnection object.</param>
        protected ChiDeviceStartup(IChiConnection ChiConnection)
        {
            // Rejects a null connection here too, because the id is read from it on the next line.
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }
            // Reads the id once so Release can remove the dictionary entry even after the
            // connection changes.
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;
            MethodBase cMethodBase = System.Reflection.MethodBase.GetCurrentMethod();
            // The trace source is named after the declaring type's namespace,
            // "Nokia.Chi.Product.DeviceStartup", so every instance writes to the same source.
            trace = new MarvinTraceSource(cMethodBase.DeclaringType.Namespace);
            trace.TraceInformation("{0} being initialized.", cMethodBase.Name);
        }

        /// <summary>
        /// Static constructor (copied from template)
        /// </summary>
        static ChiDeviceStartup()
        {
            // Creates the lock and the dictionary once, before any CreateInstance or
            // ReleaseInstance call can use them.
            ChiDeviceStartupInstancesFlagLock = new object();
            ChiDeviceStartupInstances = new Dictionary<string, ChiDeviceStartup>();
         }

        /// <summary>
        /// Reference counter (copied from template)
        /// </summary>
        private int ReferenceCount
        {
            // Number of outstanding CreateInstance calls for this connection; it is changed only
            // under the dictionary lock.
            get;
            set;
        }



        /// <summary>
        /// Create instance method of ChiDeviceStartup. (copied from template)
        /// </summary>
        /// <param name="ChiConnection">ChiConnection.</param>
        /// <returns>ChiDeviceStartup.</returns>
        public static IChiDeviceStartup CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }
            // Waits up to 5 seconds for the lock; after that the call fails instead of waiting
            // longer.
            if (!Monitor.TryEnter(ChiDeviceStartupInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException(
                    "The method is being called simultaneously.");
            }
            try
            {
                // A second call with the same id reuses the existing object: two CreateInstance
                // calls for one id return one instance with ReferenceCount 2.
                if (!ChiDeviceStartupInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    ChiDeviceStartupInstances[ChiConnection.GetConnectionId()] = new ChiDeviceStartup(ChiConnection);
                }

                // Incremented on every call, including the first, so a newly created instance
                // starts at 1.
                ChiDeviceStartupInstances[ChiConnection.GetConnectionId()].ReferenceCount++;
                return ChiDeviceStartupInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiDeviceStartupInstancesFlagLock);
            }
        }

        /// <summary>
        /// Creates and initializes the ChiMessaging object used for the messaging
        /// (copied from template)
        /// </summary>
        /// <param name="chiMessaging">IChiMessaging interface.</param>
        internal virtual void InitializeMessaging(IChiMessaging chiMessaging)
        {
            // Only the first successful call takes effect; while messaging exists, later calls
            // ignore their argument.
            if (iChiMessaging == null)
            {
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    // With no injected messaging, it is created for this instance's own
                    // connection.
                    iChiMessaging = ChiMessaging.CreateInstance(ChiConnection);
                }
                try
                {
                    iChiMessaging.Initialize();
                }
                catch
                {
                    // Resetting to null on failure means a later Initialize call retries with new
                    // messaging instead of keeping a half-initialized one.
                    iChiMessaging = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Implementation of IInitializable interface (copied from template)
        /// </summary>
        public void Initialize()
        {
            if (released)
            {
                // A released instance cannot be initialized again; callers must get a new instance
                // through CreateInstance.
                throw new ObjectDisposedException(this.ToString());
            }
            if (initialized)
            {
                // Repeated Initialize calls do nothing once initialization has succeeded.
                return;
            }
            InitializeMessaging(null);
            // Set only after messaging initializes, so a failed attempt leaves the object
            // uninitialized.
            initialized = true;
        }

        /// <summary>
        /// Method for accessing released flag in Unit Tests. (copied from template)
        /// </summary>
        /// <returns>Value of the released flag.</returns>
        internal virtual bool IsReleased()
        {
            return released;
        }

        /// <summary>
        /// Method for accessing initialized flag in Unit Tests. (copied from template)
        /// </summary>
        /// <returns>Value of the initialized flag.</returns>
        internal virtual bool IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// Releases the managed resources of ChiDeviceStartup. (copied from template)
        /// </summary>
        /// <param name="releasing">True to release also managed resources.</param>
        protected virtual void Release(bool releasing)
        {
            //If not released.
            if (IsReleased())
            {
                // Once the last reference has been released, further calls do nothing.
                return;
            }
            //Release only once.
            ReleaseInstance(connectionId);

            //If not the last one, just return.
            if (ReferenceCount > 0)
            {
                // Example: with ReferenceCount 2, the first Release drops it to 1 and returns
                // here; the second drops it to 0, and only then is messaging released.
                return;
            }

            // Put implementation specific release here when the last one releases.
            if (iChiMessaging != null)
            {
                iChiMessaging.Release();
                iChiMessaging = null;
            }
            // Clearing initialized as well means later operations fail the initialization check
            // first, so they throw InvalidOperationException.
            released = true;
            initialized = false;
            connectionId = string.Empty;
        }

        /// <summary>
        /// Release. (copied from template)
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            if (!Monitor.TryEnter(ChiDeviceStartupInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException(
                    "The method is being called simultaneously.");
            }
            try
            {
                // An unknown id, such as the empty string left after the last release, changes
                // nothing.
                if (ChiDeviceStartupInstances.ContainsKey(connectionId))
                {
                    ChiDeviceStartup tmpDeviceStartup = ChiDeviceStartupInstances[connectionId];
                    tmpDeviceStartup.ReferenceCount--;

                    if (tmpDeviceStartup.ReferenceCount <= 0)
                    {
                        // Removing the entry at zero lets the next CreateInstance for this id
                        // build a fresh instance.
                        ChiDeviceStartupInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiDeviceStartupInstancesFlagLock);
            }
        }

        /// <summary>
        /// Implementation of IReleasable interface. (copied from template)
        /// </summary>
        public void Release()
        {
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Release(true) performs the shared reference-count handling; only the last caller
            // actually frees messaging.
            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Product ChiConnection
        /// </summary>
        public IChiConnection ChiConnection
        {
            get
            {
                return ChiConn;
            }
        }

        /// <summary>
        /// Default 5 seconds; this is the wait that ReadDeviceState passes to SendAndReceive for
        /// each query.
        /// </summary>
        private TimeSpan myTimeout = new TimeSpan(0,0,5); //5 sec.

        /// <summary>
        /// ConfigureTimeout property
        /// </summary>
        public TimeSpan ConfigureTimeout
        {
            get
            {
                trace.TraceInformation("{0} get called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                return myTimeout;                
            }
            set
            {
                trace.TraceInformation("{0} set called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                // Only strictly positive spans are stored; zero or a negative span throws
                // InvalidDataException and keeps the previous timeout.
                if (value > new TimeSpan(0, 0, 0))
                {
                    myTimeout = value;
                    trace.TraceInformation("Device Startup Timeout: " + myTimeout);
                    Console.WriteLine("Device Startup timeout: " + myTimeout);
                }
                else
                {
                    trace.TraceError("Device Startup: Configure timeout does not allow negative ConfigureTimeout: " + value);
                    throw new InvalidDataException("Device Startup: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// ReadDeviceState: Sends MTC_STATE_QUERY_REQ and returns the device state
        /// </summary>
        /// <returns>DeviceState structure</returns>
        public DeviceState ReadDeviceState()
        {
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The initialization check comes first, and the last Release clears initialized, so a
            // released instance throws InvalidOperationException here.
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw new System.InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw new System.ObjectDisposedException(this.ToString());
            }

            // Builds the state query: MTC resource, message id 0x02, then two zero bytes for the
            // current and target state fields.
            IsiMessage InMsg = new IsiMessage();
            InMsg.Resource = MtcResource.ResourceId;
            InMsg.MessageId = 0x02;    //MTC_STATE_QUERY_REQ
            InMsg += (byte)0;    //'currentState' byte
            InMsg += (byte)0;    //'targetState' byte

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(InMsg, true));
            IsiMessage rMessage;
            try
            {
                // Any messaging failure, not just a timeout, is rethrown as TimeoutException
                // carrying only the original exception's type name.
                rMessage = iChiMessaging.SendAndReceive(InMsg, myTimeout);
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", System.Reflection.MethodBase.GetCurrentMethod().Name);            
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rMessage, false));
            
            // A common-message reply means the device did not answer the query; it is reported
            // either as needing authentication or as unsupported.
            if (HelperFunctions.IsThisCommonMsg(rMessage))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rMessage))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else 
                {
                    trace.TraceError("This service {0} is not supported by the device!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }            
            }

            // Reply data layout: byte 0 is the current state and byte 1 is the target state.
            int offset = 0;
            DeviceState dState;

            //Current state:
            dState.CurrentState = (DeviceMode)(rMessage.IsiData[offset]);
            trace.TraceInformation("Current state: " +dState.CurrentState);
            Console.WriteLine("\nCurrent state: " + dState.CurrentState);
            ++offset;

            //Target state
            dState.TarvetState = (DeviceMode)(rMessage.IsiData[offset]);
            trace.TraceInformation("Target state: " + dState.TarvetState);
            Console.WriteLine("\nTarget state: " + dState.TarvetState);

            return dState;
        }


        /// <summary>
        /// DeviceReady method: Reads version, PSN and internal state.
        /// </summary>
        /// <param name="timeOut">timeout value in secs: Resensitive to seconds, unit test can set tenths of seconds.</param>
        /// <returns>DeviceStatus structure</returns>
        public DeviceStatus DeviceReady(TimeSpan timeOut)
        {
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw new System.InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw new System.ObjectDisposedException(this.ToString());
            }
           
            //Test Server Version:
            bool versionSuccess = false;
            // Keeps its default values unless the version read succeeds, and is copied to the
            // output only then.
            ServerVersion srvVersion = new ServerVersion();
            try
            {
                // Any failure in creating, initializing or querying the information object is
                // caught below, so a missing version does not stop the readiness check.
                IChiInformation chiInformation = ChiInformation.CreateInstance(ChiConnection);
                chiInformation.Initialize();
                srvVersion = chiInformation.TestServerVersion();
                Console.WriteLine("Server Version: " + srvVersion.version);
                Console.WriteLine("Server Release date: " + srvVersion.releaseDate);
                Console.WriteLine("Server Version Comment: " + srvVersion.versionComment);
                versionSuccess = true;
            }
            catch (Exception)
            {
                trace.TraceWarning("Version not received.");
                Console.WriteLine("Version not received.");
            }

            //Prepare the output.
            DeviceStatus outStatus=new DeviceStatus();
            if (versionSuccess)
            {
                outStatus.TestServerVersion = srvVersion.version;
                outStatus.ReleaseDate = srvVersion.releaseDate;
                outStatus.TestServerVersionComment = srvVersion.versionComment;
            }
            
            //PSN:
            try
            {
               // A separate information instance is used for the PSN; if this fails, Psn stays
               // null and execution continues.
               IChiInformation chiInformation = ChiInformation.CreateInstance(ChiConnection);
               chiInformation.Initialize();
               outStatus.Psn = chiInformation.GetPsn();
               Console.WriteLine("PSN: "+outStatus.Psn);
            }
            catch (Exception)
            {
                trace.TraceWarning("PSN not received.");
                Console.WriteLine("PSN not received.");
            }

            //Now the state read...

            //Note: The state is polled until TargetState==CurrentState, OR until timeout.

            DeviceState dState = new DeviceState();
            // Starting with different states makes the loop run at least once whenever timeOut is
            // positive; with a zero or negative timeOut there are no polls and PowerOff is
            // reported.
            dState.CurrentState = DeviceMode.PowerOff;
            dState.TarvetState = DeviceMode.Normal;

            Stopwatch stateWatch = Stopwatch.StartNew();
            // There is no pause between polls, and each poll can wait up to ConfigureTimeout, so
            // the total time can exceed timeOut by about one ConfigureTimeout. Example: with
            // timeOut 10 s and a Normal/Normal reply on the second poll, the loop stops and Normal
            // is returned.
            while (dState.TarvetState != dState.CurrentState && stateWatch.Elapsed < timeOut)
            {
                try
                {
                    // A failed read keeps the previous dState, so polling continues until the
                    // deadline.
                    dState = ReadDeviceState();
                }
                catch (Exception)
                {
                    trace.TraceWarning("State not read!");
                    Console.WriteLine("State not received.");
                }
            }

            //Prepare the output.
            outStatus.DeviceMode = dState.CurrentState;

            // ConnectionStatus is never assigned here, so callers always receive 0 for it.
            return outStatus;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.IO;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.RD.MessageAPI.SosTest;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Sim
{
    ///<summary>
    /// Sim public interface description.
    /// </summary>
    public class ChiSim : IChiSim
    {
        #region Static Fields

        // Used in thread-safety for object creation
        private static readonly Dictionary<string, ChiSim> ChiSimInstances;
        private static readonly object ChiSimInstancesFlagLock;

        // Milliseconds to wait for the instance lock
        private const int SimultaneousAccessWaitTimeout = 5000;

        #endregion // Static Fields

        /// <summary>
        /// Provides the IChiConnection.
        /// </summary>
        public IChiConnection ChiConnection
        {
            get { return ChiConn; }
        }
        /// <summary>
        /// Gets or sets the number of instances that are using this instance.
        /// </summary>
        private int ReferenceCount
        {
            get;
            set;
        }
        private readonly IChiConnection ChiConn;
        private IChiMessaging iChiMessaging;


        // Used to determine if Release() has already been called.
        private bool released;
        private bool initialized;
        private string connectionId;

        private MarvinTraceSource trace;

        /// <summary>
        /// Held in TimeSpan ticks of 100 ns, not milliseconds: 50,000,000 ticks is 5 s, and
        /// ConfigureTimeout reads it back as 5000.
        /// </summary>
        private long myTimeout = 50000000; //to TimeSpan => 5s

        #region Static Methods

        static ChiSim()
        {
            ChiSimInstancesFlagLock = new object();
            ChiSimInstances = new Dictionary<string, ChiSim>();
        }

        /// <summary>
        /// Creates an instance of ChiSim object
        /// </summary>
        /// <param name="ChiConnection"> Indicates how to connect with phone</param>
        /// <returns>An instance of ChiSim object</returns>
        public static IChiSim CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // The static lock is awaited for at most five seconds; if it is not obtained, the
            // caller gets SimultaneousResourceHandlingException instead of blocking indefinitely.
            if (Monitor.TryEnter(ChiSimInstancesFlagLock,
                              SimultaneousAccessWaitTimeout))
            {
                try
                {
                    // One shared ChiSim exists per connection id, so every caller on the same
                    // connection gets the same object and the same timeout.
                    if (!ChiSimInstances.ContainsKey(
                                       ChiConnection.GetConnectionId()))
                    {
                        ChiSimInstances[ChiConnection.GetConnectionId()] =
                                                   new ChiSim(ChiConnection);
                    }

                    // Each CreateInstance call must be matched by one Release call. The object is
                    // only marked released once the count drops to zero.
                    ++ChiSimInstances[ChiConnection.GetConnectionId()].ReferenceCount;
                    return ChiSimInstances[ChiConnection.GetConnectionId()];
                }
                finally
                {
                    Monitor.Exit(ChiSimInstancesFlagLock);
                }
            }

			throw new SimultaneousResourceHandlingException(
				"The method is being called simultaneously.");
		}
        #endregion // Static Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiSim"/> class.
        /// Protected so that objects are not created outside of the factory.
        /// </summary>
        /// <param name="ChiConnection">ChiConnection </param>
        protected ChiSim(IChiConnection ChiConnection)
        {
            // The cast to object makes this a reference null check that bypasses any == operator
            // overloaded by the connection type.
            if ((object)ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;
            MethodBase methodBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);

            trace.TraceInformation("{0} being initialized.", methodBase.Name);
            trace.TraceInformation("Version of {0}.dll is {1}.",
                Assembly.GetExecutingAssembly().GetName().Name,
                Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        #endregion // Constructors

        #region Public Methods And Properties

        /// <summary>
        /// Initializes the sim object.
        /// </summary>
        public void Initialize()
        {
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            //If already initialized then do nothing
            if (initialized)
            {
                return;
            }

            // Passing null makes InitializeMessaging create messaging for the connection. Only the
            // internal path can inject a messaging object.
            InitializeMessaging(null);
            initialized = true;
        }

        /// <summary>
        /// Returns 'released'
        /// </summary>
        /// <returns>'Released'</returns>
        virtual internal bool IsReleased()
        {
            return released;
        }

        /// <summary>
        /// Returns 'initalized'
        /// </summary>
        /// <returns>'initalized'</returns>
        virtual internal bool IsInitialized()
        {
            return initialized;
        }


        /// <summary>
        /// Releases any used resources.  For internal use (full 'dispose
        /// pattern').
        /// Dispose (bool) executes in two distinct scenarios.
        /// <br />If 'releasing' is true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources can be disposed.
        /// <br />If 'releasing' is false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference (other)
        /// objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="releasing"> Boolean to indicate condition</param>
        virtual protected void Release(bool releasing)
        {
            if (IsReleased())
            {
                return;
            }

            // The count is decremented before it is tested, so every caller except the last
            // returns here and the shared object stays usable.
            ReleaseInstance(connectionId);
            if (ReferenceCount > 0)
            {
                return;
            }

            if (iChiMessaging != null)
            {
                iChiMessaging.Release();
                iChiMessaging = null;
            }

            released = true;
            initialized = false;
            // Clearing the id means a repeated ReleaseInstance call could not match a live
            // dictionary entry. A new instance for the same connection is a separate object.
            connectionId = String.Empty;
        }

        /// <summary>
        /// Free the static reference to the object.
        /// </summary>
        /// <param name="connectionId">Id of the connection.</param>
        private static void ReleaseInstance(string connectionId)
        {
            if (Monitor.TryEnter(ChiSimInstancesFlagLock,
                              SimultaneousAccessWaitTimeout))
            {
                try
                {
                    // An id that is unknown or already removed is ignored, so a surplus release
                    // does not throw.
                    if (ChiSimInstances.ContainsKey(connectionId))
                    {
                        ChiSim instance = ChiSimInstances[connectionId];
                        --instance.ReferenceCount;

                        // The entry is removed once the count reaches zero. The next
                        // CreateInstance for this connection builds a fresh object that still
                        // needs Initialize.
                        if (instance.ReferenceCount <= 0)
                        {
                            ChiSimInstances.Remove(connectionId);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(ChiSimInstancesFlagLock);
                }
            }
            else
            {
                throw new SimultaneousResourceHandlingException(
                "The method is being called simultaneously.");
            }
        }
        
		/// <summary>
		/// Free
		/// </summary>
        public void Release()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            Release(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Method to initialize messaging
        /// </summary>
        /// <param name="chiMessaging">IChiMessaging interface object</param>
        virtual internal void InitializeMessaging(IChiMessaging chiMessaging)
        {
            // Messaging is created and initialized only once. Later calls, including ones that
            // pass an injected object, leave an existing instance untouched.
            if (iChiMessaging == null)
            {
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    iChiMessaging = ChiMessaging.
                                        CreateInstance(ChiConnection);
                }

                try
                {
                    iChiMessaging.Initialize();
                }
                catch
                {
                    iChiMessaging = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Configure the timeout for Sim in milliseconds
        /// </summary>
        public long ConfigureTimeout
        {
            get
            {
                trace.TraceInformation("{0} get called.", MethodBase.GetCurrentMethod().Name);
                // Ticks to milliseconds: a stored 50,000,000 ticks divided by 10,000 gives 5000
                // ms. Any remainder below one millisecond is dropped.
                return myTimeout / 10000;
            }
            set
            {
                trace.TraceInformation("{0} set called.", MethodBase.GetCurrentMethod().Name);
                // Zero is rejected as well as negatives, even though the message only names
                // negative values.
                if (value > 0)
                {
                    // Milliseconds to ticks, so 2000 ms becomes 20,000,000 ticks for the TimeSpan
                    // built in each request. Large values overflow the long without a check.
                    myTimeout = value * 10000;
                    Console.WriteLine("Sim timeout: " + myTimeout);
                    trace.TraceInformation("Sim timeout: " + myTimeout);
                    return;
                }

                trace.TraceError("Sim: Configure timeout does not allow negative ConfigureTimeout: " + value);
                throw new InvalidDataException("Sim: Configure timeout does not allow negative ConfigureTimeout");
            }
        }

         /// <summary>
         /// Method for get query dual SIM status
         /// </summary>
         /// <param name="Slot">Indicates the ID of the SIM slot</param>
         /// <param name="IfType">Indicates the physical interface type of the SIM ID defined by the Source</param>
        public int GetDualSimStatus(int Slot, int IfType)
        {             
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // The initialized check comes before the released check. After a full release,
            // initialized is false, so callers get InvalidOperationException instead of
            // ObjectDisposedException.
            if (!IsInitialized())
            {
                trace.TraceError(
                    "{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError(
                    "{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            IsiMessage ISiToBeSend = new IsiMessage ();

            // GetDualSimStatus and IsSimInserted send the same message id and layout. The only
            // difference is the selector byte in third position (0x02 here, 0x01 in
            // IsSimInserted).
            ISiToBeSend.Resource = SosTestResource.ResourceId;//0x0A
            ISiToBeSend.MessageId = 0x86; //134 // msgId
            trace.TraceInformation("SIM Slot: " + Slot);
            // Slot and IfType are truncated to a byte, so 256 is sent as 0 and negative values
            // wrap.
            ISiToBeSend += (byte)Slot;    //SIM_INDEX
            trace.TraceInformation("SIM IfType: " + IfType);
            ISiToBeSend += (byte)IfType;    //SIM_IF_TYPE
            ISiToBeSend += (byte)0x02;    //DUAL_SIM_STATUS
            // The trailing zero bytes fill the layout the device expects; removing them changes
            // the request length.
            ISiToBeSend += (byte)0x00;    //Res size
            ISiToBeSend += (byte)0x00;     // ID
            ISiToBeSend += (byte)0x00;    // Status

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole (ISiToBeSend, true));

            IsiMessage IsiResultMsg;                

                try
                {
                    //Send request towards E
                    IsiResultMsg = iChiMessaging.SendAndReceive(ISiToBeSend, new TimeSpan(myTimeout));
                }
                //ERROR: Exception occurred while waiting isi message sent by E
                catch (Exception exp)
                {
                    trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                    throw new TimeoutException("Exception from messaging was: " + exp.GetType());
                }                

                trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(IsiResultMsg, false));

                // A common response means the device did not handle the request. The code
                // distinguishes needing authentication from being unsupported, and both throw
                // instead of returning a status.
                if(HelperFunctions.IsThisCommonMsg (IsiResultMsg))
                {
                    if (HelperFunctions.IsThisCommonAuthMsg(IsiResultMsg))
                    {
                        // this service require athentication
                        trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                        throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                    }
                    else
                    {
                        trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                        throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                    }
                }

                int idx = 0;
                byte RespStatus, SimInsertStatus;
                // The first data byte is the response status, and 0x00 means success. An empty
                // payload throws IndexOutOfRangeException.
                RespStatus = IsiResultMsg.IsiData[idx];
                trace.TraceInformation("Response status: " + RespStatus);
                Console.WriteLine("Response status: " + RespStatus);

                if (RespStatus == 0x00)   // Inside this status we will check whether that slot has sim
                {
                  // Skips the status byte and three following bytes, so the SIM status is read at
                  // offset 4. The payload must therefore hold at least 5 bytes.
                  idx++; idx++; idx++; idx++;   // Filler and ID

                  SimInsertStatus = IsiResultMsg.IsiData[idx];

                  trace.TraceInformation("SIM status: " + SimInsertStatus);
                  // The device byte is returned as it stands, so values other than 0x00, 0x01 and
                  // 0xFF can reach the caller.
                  return SimInsertStatus;  // 0x00 – Insert, 0x01 – Remove and 0xFF - invalid
                }

                trace.TraceWarning(
                    "Response status was FAIL!");
                // A failed response status returns 0xFF, which is the same as a device-reported
                // invalid state, so the caller cannot tell the two apart.
                return 0xFF;
        
        }

         /// <summary>
         /// Method for checking if SIM is inserted or not
         /// </summary>
         /// <param name="Slot">Indicates the ID of the SIM slot</param>
         /// <param name="IfType">Indicates the physical interface type of the SIM ID defined by the Source</param>
        public bool IsSimInserted(int Slot, int IfType)
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError(
                    "{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError(
                    "{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            IsiMessage ISiToBeSend = new IsiMessage();

            ISiToBeSend.Resource = SosTestResource.ResourceId;//0x0A
            ISiToBeSend.MessageId = 0x86; //134 // msgId
            trace.TraceInformation("SIM Slot: " + Slot);
            ISiToBeSend += (byte)Slot;    //SIM_INDEX
            trace.TraceInformation("SIM IfType: " + IfType);
            ISiToBeSend += (byte)IfType;    //SIM_IF_TYPE
            ISiToBeSend += (byte)0x01;    //SIM_INSERT_STATUS
            ISiToBeSend += (byte)0x00;    //Res size
            ISiToBeSend += (byte)0x00;     // ID
            ISiToBeSend += (byte)0x00;    // Status

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(ISiToBeSend, true));

            IsiMessage IsiResultMsg;

            try
            {
                //Send request towards E
                IsiResultMsg = iChiMessaging.SendAndReceive(ISiToBeSend, new TimeSpan(myTimeout));
            }
            //ERROR: Exception occurred while waiting isi message sent by E
            catch (Exception exp)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + exp.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(IsiResultMsg, false));

            if (HelperFunctions.IsThisCommonMsg(IsiResultMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(IsiResultMsg))
                {
                    // this service require athentication
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int idx = 0;
            byte RespStatus, SimInsertStatus;
            RespStatus = IsiResultMsg.IsiData[idx];
            trace.TraceInformation("Response status: " + RespStatus);
            Console.WriteLine("Response status: " + RespStatus);

            if (RespStatus == 0x00)   // Inside this status we will check whether that slot has sim
            {
                idx++; idx++; idx++; idx++;   // Filler and ID

                SimInsertStatus = IsiResultMsg.IsiData[idx];

                trace.TraceInformation("SIM status: " + SimInsertStatus);
                // Only 0x00 counts as inserted. Removed, invalid and any other value all return
                // false.
                if (SimInsertStatus == 0x00) // 0x00 – Insert, 0x01 – Remove 
                {
                    return true;
                }
                else
                    return false;
            }

            trace.TraceWarning(
                "Response status was FAIL!");
            // A failed response status also returns false, which is indistinguishable from a SIM
            // that is not present.
            return false;

        }

         /// <summary>
         /// Checks whether SIM NFC test is passed or not, returns false incase of Fail and true incase of success
         /// </summary>
         ///  <returns> true incase of success returns false incase of Fail </returns>
        public bool SimNfcTest()
        {
             trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError(
                    "{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError(
                    "{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            IsiMessage ISiToBeSend = new IsiMessage();

            ISiToBeSend.Resource = SosTestResource.ResourceId;//0x0A
            ISiToBeSend.MessageId = 0x70; //112 // msgId
            // The loop count is fixed at one per call.
            ISiToBeSend += (byte)0x01;    //NFC_LOOP_COUNT
            ISiToBeSend += (byte)0x00;    //Res size

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(ISiToBeSend, true));
            IsiMessage IsiResultMsg;
            try
            {            

                //Send request towards E
                IsiResultMsg = iChiMessaging.SendAndReceive(ISiToBeSend, new TimeSpan(myTimeout));
            }
            //ERROR: Exception occurred while waiting isi message sent by E
            catch (Exception exp)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + exp.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(IsiResultMsg, false));
            if (HelperFunctions.IsThisCommonMsg(IsiResultMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(IsiResultMsg))
                {
                    // this service require athentication
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int idx = 0;
            byte NfcTestStatus;
            NfcTestStatus = IsiResultMsg.IsiData[idx];

            trace.TraceInformation("Response status: " + NfcTestStatus);
            Console.WriteLine("Response status: " + NfcTestStatus);
            // Only status 0x00 means the test passed. Every other status byte is treated as a
            // failure without being interpreted further.
            if (NfcTestStatus == 0x00)
            {
                return true;
            }

            return false;
          
        }       

        #endregion
    }
}

using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.SosTest;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Threading;

namespace Nokia.Chi.Product.Connections
{
    /// <summary>
    /// Interface ChiConnections
    /// </summary>
    /// <remarks>This interface can be used by any software layer that uses and calls 
    /// the Connections.</remarks>

    public interface IChiConnections : IInitializable, IReleasable
    {
        /// <summary>
        /// The value is in milliseconds. Internally it is held as ticks of 100 ns, and the setter
        /// rejects zero as well as negative values.
        /// </summary>
        long ConfigureTimeout { get; set; } ///< set/get timeout functionality 
        int MemoryCardStatus(int cardnumber); ///< Gets information if memory card is (a) inserted (b) charged (c)...
        /// <summary>
        /// The argument is a bitmap of switch ids. The result has one entry per set bit in the low
        /// 16 bits, in ascending order.
        /// </summary>
        SwitchStateInfoStruct[] SwitchStateRead(int switchId);///< Get the value of the defined switch (supported switch as a parameter)
        int AvPlugStatus(); ///< Get AV connection status, value 1 is connected and value 0 is Not connected.
        /// <summary>
        /// This returns one single-bit id per supported switch, or an empty array when the device
        /// status is not accepted.
        /// </summary>
        SupportedSwitches[] SupportedSwitchRead(); ///< Get supported switches
    }

    /// <summary>
    /// Switch definitions 
    /// </summary>
    /// \brief This struct defines switches
    public struct SupportedSwitches
    {
        /// <summary>
        /// The value holds a single-bit mask from the device bitmap, not a bit position.
        /// </summary>
        public Int32 SwitchId; //!< ID number of the switch
    }

    /// \brief This enum defines suitable switch ID to its value
    public enum SwitchID
    {
        /// <summary>
        /// Values are single bits, so several switches can be OR-ed into one request bitmap.
        /// </summary>
        MemoryCardSwitch = 0x0800,//!< Switch ID value for MemorycardSwitch: int value = 2048
        CameraWakeUpSensor = 0x1000, //!< Switch ID value for CameraWakeUpSensor: int value = 4096
    };

    /// \brief This struct defines member identifications of SwitchId and Status  
    public struct SwitchStateInfoStruct
    {
        public Int32 SwitchId;  //!< SwitchId is defines an ID number of the switch
        /// <summary>
        /// This is true when the switch's bit is set in the device's status bitmap.
        /// </summary>
        public Boolean Status;    //!< Status is defines status (value) of the switch
    }

    /// <summary>
    /// Class ChiConnections
    /// </summary>
    /// <remarks>
    /// Class implements methods to manage access to device parameters 
    /// (a) manage memory card status
    /// (b) manage AV plug status
    /// (c) manage switch states and supported switches
    /// </remarks>
    public class ChiConnections : IChiConnections
    {
        /// <summary>
        /// The underlying connection.
        /// </summary>
        private readonly IChiConnection ChiConn;

        #region private static fields

        /// <summary>
        /// Locking field for instances.
        /// </summary>
        private static readonly object ChiConnectionsInstancesFlagLock;

        /// \brief static Dictionary for class ChiConnections
        /// <summary>
        /// Instances of ChiConnections class per connection.
        /// </summary>
        private static readonly Dictionary<string, ChiConnections> ChiConnectionsInstances;

        #endregion


        /// \brief static constructor for class ChiConnections
        /// <summary>
        /// Class static constructor for initializing non-const static fields.
        /// </summary>
        static ChiConnections()
        {
            ChiConnectionsInstancesFlagLock = new object();
            ChiConnectionsInstances = new Dictionary<string, ChiConnections>();
        }

        /// <summary>
        /// ChiConnections member variable ( myTimeout
        /// </summary>
        private long myTimeout = 50000000;  //!< Default timeout 5s

        /// <summary>
        /// <Summary> 
        /// ChiConnections method
        /// 
        ///     description ChiConnections
        ///
        ///     @param      : ChiConnection
        /// ChiConnections  
        /// 
        ///     description ChiConnections  
        /// </Summary>
        /// </summary>
        /// <param name="ChiConnection"></param>
        protected ChiConnections(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }
            // The id is the key into the shared instance table; two connections with the same id
            // share one instance.
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;

            MethodBase mb = MethodInfo.GetCurrentMethod();

            // Trace service.
            trace = new MarvinTraceSource(mb.DeclaringType.Namespace);
            trace.TraceInformation("{0} being initialized.", mb.Name);
            trace.TraceInformation("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());


        }

        #region Properties

        /// <summary>
        /// <Summary> 
        /// ChiConnection property
        /// 
        ///     description ChiConnection
        ///
        ///     @returns   : ChiConnection
        /// ChiConnection property
        /// 
        ///     description ChiConnection property 
        /// </Summary>
        /// </summary>
        public IChiConnection ChiConnection
        {
            // This is the connection passed at construction. It is used to create messaging when
            // none is supplied.
            get { return ChiConn; }
        }

        /// <summary>
        /// <Summary> 
        /// ReferenceCount property
        /// 
        ///     description ReferenceCount
        ///
        ///     @returns   : ReferenceCount
        /// ReferenceCount property
        /// 
        ///     description ReferenceCount property 
        /// </Summary>
        /// </summary>
        private int ReferenceCount { get; set; }

        #endregion

        #region public static methods

        /// <summary>
        /// <Summary> 
        /// CreateInstance method
        /// 
        ///     description CreateInstance
        ///
        /// CreateInstance  
        /// 
        ///     description CreateInstance  
        /// </Summary>
        /// </summary>
        /// <param name="ChiConnection"></param>
        public static IChiConnections CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // The wait on the shared lock is 5000 ms. If it times out, the call fails rather than
            // blocking forever.
            if (!Monitor.TryEnter(ChiConnectionsInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // There is one shared instance per connection id. A second call with the same id
                // returns the existing object, even if its IChiConnection reference is a different
                // one.
                if (!ChiConnectionsInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    ChiConnectionsInstances[ChiConnection.GetConnectionId()] = new ChiConnections(ChiConnection);
                }

                // Every successful call adds one reference, so each caller must make exactly one
                // Release call for the object to be freed.
                ChiConnectionsInstances[ChiConnection.GetConnectionId()].ReferenceCount++;

                return ChiConnectionsInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiConnectionsInstancesFlagLock);
            }
        }

        #endregion

        #region internal methods


        /// <summary>
        /// <Summary> 
        /// InitializeMessaging method
        /// 
        ///     description InitializeMessaging
        ///
        ///     @param      : chiMessaging
        /// InitializeMessaging 
        /// 
        ///     description InitializeMessaging  
        /// </Summary>
        /// </summary>
        /// <param name="chiMessaging"></param>
        internal virtual void InitializeMessaging(IChiMessaging chiMessaging)
        {
            // Messaging is set up only once. Later calls, including one that passes a different
            // handler, leave the first handler in place.
            if (iChiMessaging == null)
            {
                if (chiMessaging != null)
                {
                    this.iChiMessaging = chiMessaging;
                }
                else
                {
                    // With no handler supplied, one is created from this object's own connection.
                    this.iChiMessaging = ChiMessaging.CreateInstance(ChiConnection);
                }

                try
                {
                    this.iChiMessaging.Initialize();
                }
                catch
                {
                    this.iChiMessaging = null;
                    throw;
                }
            }
        }

        #endregion


        #region Private Fields

        /// <summary>
        /// Backing field flag for released getter property.
        /// </summary>
        private bool released;

        /// <summary>
        /// Backing field flag for initialized getter property.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Backing field for connectionId getter property.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// Message handler used for sending and receiving messages.
        /// </summary>
        private IChiMessaging iChiMessaging;

        /// <summary>
        /// Trace source.
        /// </summary>
        private MarvinTraceSource trace;

        #endregion

        #region IInitializable

        /// <summary>
        /// <Summary> 
        /// Initialize method
        /// 
        ///     description Initialize
        ///
        /// Initialize 
        /// 
        ///     description Initialize  
        /// </Summary>
        /// </summary>
        public void Initialize()
        {
            // If we are already released and then tried to initialized again we have a problem!

            if (released)
            {
                // A released instance can never be initialized again; a fresh one has to be
                // obtained through CreateInstance.
                throw new ObjectDisposedException(ToString());
            }

            // Repeated Initialize calls are no-ops, so every holder of a shared instance may call
            // it.
            if (initialized)
            {
                return;
            }

            InitializeMessaging(null);

            initialized = true;
        }

        #endregion

        #region internal methods

        /// <summary>
        /// <Summary> 
        /// IsReleased method
        /// 
        ///     description IsReleased
        ///
        /// IsReleased 
        /// 
        ///     description IsReleased  
        /// </Summary>
        /// </summary>
        internal virtual bool IsReleased()
        {
            return released;
        }

        /// <summary>
        /// <Summary> 
        /// IsInitialized method
        /// 
        ///     description IsInitialized
        ///
        /// IsInitialized 
        /// 
        ///     description IsInitialized  
        /// </Summary>
        /// </summary>
        internal virtual bool IsInitialized()
        {
            return initialized;
        }

        #endregion

        #region IReleasable

        /// <summary>
        /// <Summary> 
        /// Release method
        /// 
        ///     description Release
        ///
        ///     @param      : releasing
        /// Release 
        /// 
        ///     description Release  
        /// </Summary>
        /// </summary>
        /// <param name="releasing"></param>
        protected virtual void Release(bool releasing)
        {
            if (IsReleased())
            {
                return;
            }
            // This drops one reference and removes the dictionary entry once the count reaches
            // zero. The state below is cleared only after the last reference is gone.
            ReleaseInstance(connectionId);

            // The instance is only released when no more references use it.
            if (ReferenceCount > 0)
            {
                return;
            }
            // From here the object is unusable: later public calls throw ObjectDisposedException.
            if (iChiMessaging != null)
            {
                iChiMessaging.Release();
                iChiMessaging = null;
            }
            released = true;
            initialized = false;
            connectionId = String.Empty;
        }

        /// <summary>
        /// <Summary> 
        /// ReleaseInstance method
        /// 
        ///     description ReleaseInstance
        ///
        ///     @param      : connectionId
        /// ReleaseInstance 
        /// 
        ///     description ReleaseInstance  
        /// </Summary>
        /// </summary>
        /// <param name="connectionId"></param>
        private static void ReleaseInstance(string connectionId)
        {
            // This uses the same lock and timeout as CreateInstance, so that counting and removal
            // never interleave with creation for the same id.
            if (!Monitor.TryEnter(ChiConnectionsInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                if (ChiConnectionsInstances.ContainsKey(connectionId))
                {
                    ChiConnections connectionInstance = ChiConnectionsInstances[connectionId];
                    connectionInstance.ReferenceCount--;
                    // The test is "less than or equal" so that an entry is still removed if the
                    // count has somehow gone below zero.
                    if (connectionInstance.ReferenceCount <= 0)
                    {
                        ChiConnectionsInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiConnectionsInstancesFlagLock);
            }
        }

        /// <summary>
        /// <Summary> 
        /// Release method
        /// 
        ///     description Release
        ///
        /// Release 
        /// 
        ///     description Release  
        /// </Summary>
        /// </summary>
        public void Release()
        {
            // This must run before Release(true), because the final release sets trace to null.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            Release(true);

            // Nothing here is finalized, but later finalization is still suppressed as in the
            // usual dispose pattern.
            GC.SuppressFinalize(this);
        }
        #endregion


        /// <summary>
        /// <Summary> 
        /// ConfigureTimeout property
        /// 
        ///     description ConfigureTimeout
        ///
        ///     @returns   : ConfigureTimeout
        /// ConfigureTimeout property
        /// 
        ///     description ConfigureTimeout property 
        /// </Summary>
        /// </summary>
        public long ConfigureTimeout
        {
            get
            {
                trace.TraceInformation("{0} get called.", MethodInfo.GetCurrentMethod().Name);
                // divide 10000 to convert ticks into milliseconds
                return (myTimeout / 10000);
            }
            set
            {
                trace.TraceInformation("{0} set called.", MethodInfo.GetCurrentMethod().Name);
                // Zero fails this test too, so a timeout of 0 is rejected along with negative
                // values.
                if (value > 0)
                {
                    // multiple 10000 to increse the value. type is long!
                    trace.TraceInformation("Charging ConfigureTimeout: " + value);
                    // Milliseconds become ticks for the TimeSpan(long ticks) constructor; for
                    // example, 2000 becomes 20,000,000 ticks, or 2 s.
                    myTimeout = (value * 10000);
                    Console.WriteLine("Connections timeout: "+myTimeout);
                }
                else
                {
                    trace.TraceError("Charging ConfigureTimeout was negative, => Not allowed: " + value);
                    throw new System.IO.InvalidDataException("Connections: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// <Summary> 
        /// MemoryCardStatus method
        /// 
        ///     description MemoryCardStatus
        ///
        ///     @param      : cardnumber
        ///     @return     : status
        /// MemoryCardStatus  
        /// 
        ///     description MemoryCardStatus 
        /// </Summary>
        /// </summary>
        /// <param name="cardnumber"></param>
        public int MemoryCardStatus(int cardnumber)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            // The initialized check comes before the released check. After Release, initialized is
            // false, so a released object reports "Not initialized." here.
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            IsiMessage msgcardstatus = new IsiMessage();
            msgcardstatus.Resource = SosTestResource.ResourceId;
            // The request is memory card status with a payload of the card number and a zero byte.
            msgcardstatus.MessageId = 74;
            // Card number define inside memory card status, value 2 is external card
            msgcardstatus += (byte)cardnumber;
            msgcardstatus += (byte)(0);

            trace.TraceInformation("Card number under test: " + cardnumber);

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msgcardstatus, true));
            
            IsiMessage response;
            try
            {
                // Any messaging failure, not only a timeout, is rethrown as TimeoutException
                // carrying just the original exception's type name.
                response = iChiMessaging.SendAndReceive(msgcardstatus, new TimeSpan(myTimeout));
            }
            catch (Exception exp)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + exp.GetType().ToString());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            // A common reply means the request was refused. It is reported either as needing
            // authentication or as unsupported, never as a status value.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int loc = 0;
            // The first data byte is the result status, and the card status follows in the second
            // byte.
            Int32 status = response.IsiData[loc];
            trace.TraceInformation("Response status: " + status);
            Console.WriteLine("Response status: " + status);

            // Move to next position
            loc++;

            // 0 = ISI_RESOURCE_SUCCESS
            if (status == 0)
            {
                trace.TraceInformation("Card status: " + response.IsiData[loc]);
                // Response status inside memory card status indicates wanted value if response status = 0
                return (int)response.IsiData[loc];
            }

            trace.TraceWarning("Card status not valid!");
            // 255 stands for "no valid status"; it does not come from the device.
            return 255;
        }

        /// <summary>
        /// <Summary> 
        /// AvPlugStatus method
        /// 
        ///     description AvPlugStatus
        ///
        ///     @return     : Status
        /// AvPlugStatus  
        /// 
        ///     description AvPlugStatus 
        /// </Summary>
        /// </summary>
        public int AvPlugStatus()
        {
            // Read AV plug status.
            // 
            // Value 1 is connected and value 0 is Not connected.

            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            IsiMessage msgcreatecall = new IsiMessage();
            msgcreatecall.Resource = SosTestResource.ResourceId;
            msgcreatecall.MessageId = 78;
            // The request payload is the fixed bytes 113 and 0.
            msgcreatecall += (byte)113;
            msgcreatecall += (byte)(0);

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msgcreatecall, true));

            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(msgcreatecall, new TimeSpan(myTimeout));
            }
            catch (Exception exp)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + exp.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int loc = 0;
            int status = response.IsiData[loc];

            // Move to next position
            loc++;
            // The second data byte is the sub-block count. The reply must contain at least two
            // data bytes.
            int subblockCount = response.IsiData[loc];


            trace.TraceInformation("Response status: " + status);
            Console.WriteLine("Response status: " + status);
            // A raw status of 1 is remapped to 0x40 (64). Because a failing status is returned
            // below, it would otherwise be indistinguishable from the connected value 1.
            if (status == 1)
            {
                status = 0x40;
                trace.TraceInformation("Response status changed to: " + status);
                Console.WriteLine("Response status changed to: " + status);
            }

            // 0 = ISI_RESOURCE_SUCCESS and sub-block count = 1 means some info in the reply
            if ((status == 0) && (subblockCount == 1))
            {
                // Response status inside av plug status indicates wanted value if response status = 0
                loc += 4; // add 4 to location to skip to the AV cable connection status value
                trace.TraceInformation("AV plug status: " + response.IsiData[loc]);
                return (int)response.IsiData[loc];
            }

            trace.TraceWarning("No sub block or no TEST_OK status......");
            // Failures return the status byte itself (or 64 for a raw 1), so callers get something
            // other than the values 0 and 1 only when the device reports no success.
            return status;
        }

         /// <summary>
        /// <Summary> 
        /// SwitchStateRead method
        /// 
        ///     description SwitchStateRead
        ///
        ///     @param      : switchId
        ///     @return     : statuses
        /// SwitchStateRead  
        /// 
        ///     description SwitchStateRead 
        /// </Summary>
        /// </summary>
        /// <param name="switchId"></param>
        public SwitchStateInfoStruct[] SwitchStateRead(int switchId)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            IsiMessage msgread = new IsiMessage();
            msgread.Resource = SosTestResource.ResourceId;
            msgread.MessageId = 68;

            trace.TraceInformation("Swich ID: " + switchId +" under test.");
            
            // Variable switchId is int value so need to convert it into two bytes.
            msgread += HelperFunctions.LMidByteOfDWord((uint)switchId);
            msgread += HelperFunctions.LoByteOfDWord((uint)switchId);


            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msgread, true));


            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(msgread, new TimeSpan(myTimeout));
            }
            catch (Exception exp)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + exp.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int loc = 0;
            Int32 status = response.IsiData[loc];
            Int32 switchCnt = 0;
            trace.TraceInformation("Response status: " + status);
            Console.WriteLine("Response status: " + status);

            // Calculate the amount of supported values, this is for local array
            // Check is requested switch (bitmap) is supported, if yes add count
            // check each bitmap from 0...n bits and compare them to requested switch (bitmap)
            for (int i = 0; i < 16; ++i)
            {
                Int32 mask = (1 << i);
                if ((switchId & mask) > 0)
                {
                    trace.TraceInformation("Added Switch ID: "+mask);
                    switchCnt++;
                }
            }

            // A switchId of 0 only logs a warning; if the device also reports 0, the result is an
            // empty array.
            if (switchCnt == 0)
            {
                trace.TraceWarning("No Switch ID's found!");
            }

            // Array size defines how many switches are supported "list"
            SwitchStateInfoStruct[] SwitchStateArray = new SwitchStateInfoStruct[switchCnt];

            // Switches supported
            Int32 supportedSwitch = HelperFunctions.UMsLsToWord(response.IsiData[2], response.IsiData[3]);

            // Supported switch id is used by Event Injection, 
            // this is not terrible but indicator when switches are not supported.
            if (switchId != supportedSwitch)
            {
                trace.TraceError("Switch: Device does not support all request switches!");
                trace.TraceError("Supported switch ID value: " + supportedSwitch + " same in binary format: " + Convert.ToString(supportedSwitch, 2));
                throw new System.IO.InvalidDataException("Switch: Device does not support all request switches! \nSupported switch ID list is (int): " + supportedSwitch + " (binary format): " + Convert.ToString(supportedSwitch, 2));
            }

            // Data bytes 2 and 3 are the switchId bitmap, 4 and 5 the status bitmap
            Int32 switchStatus = HelperFunctions.MsLsToWord(response.IsiData[4], response.IsiData[5]);

            // indicator (count) of switch ID array
            Int32 i_count = 0;
            // This is the second pass over the same bits, filling entries in ascending bit order.
            // For 0x1800, the result is [0x0800, 0x1000] with their states.
            for (int i = 0; i < 16; ++i)
            {
                Int32 mask = (1 << i);
                if ((switchId & mask) > 0)
                {
                    SwitchStateArray[i_count].SwitchId = mask;
                    // If statement to convert the value into bool
                    SwitchStateArray[i_count].Status = ((switchStatus & mask) > 0) ? true : false;
                    trace.TraceInformation("Status index: " + i_count + " SwitchId: " + mask + " Value: " + SwitchStateArray[i_count].Status);
                    i_count++;
                }
            }           
            return SwitchStateArray;
        }
        
        /// <summary>
        /// <Summary> 
        /// SupportedSwitchRead method
        /// 
        ///     description SupportedSwitchRead
        ///
        ///     @return     : supportedSwitches
        /// SupportedSwitchRead  
        /// 
        ///     description SupportedSwitchRead 
        /// </Summary>
        /// </summary>
        public SupportedSwitches[] SupportedSwitchRead()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            IsiMessage supportedswitchmsg = new IsiMessage();
            supportedswitchmsg.Resource = SosTestResource.ResourceId;
            supportedswitchmsg.MessageId = 68;
            // 0xFFFF asks about every switch bit with the same message id as SwitchStateRead. The
            // reply's bitmap lists the supported ones.
            supportedswitchmsg += (byte)(0xFF);
            supportedswitchmsg += (byte)(0xFF);
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(supportedswitchmsg, true));

            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(supportedswitchmsg, new TimeSpan(myTimeout));
            }
            catch (Exception exp)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + exp.GetType().ToString());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int loc = 0;
            Int32 status = response.IsiData[loc];
            trace.TraceInformation("Response status: " + status);
            Console.WriteLine("Response status: " + status);
            loc++;

            // Skip reserved byte
            loc++;

            Int32 temp = HelperFunctions.MsLsToWord(response.IsiData[loc], response.IsiData[loc + 1]);

            // In first look variable cnt seems to be useless, but it is in use
            int cnt = 0;
            trace.TraceInformation("Supported switch ID's: " + temp);
            Console.WriteLine("Supported switch ID's: " + temp);
            // Both 66 and 0 count as success here. Any other status yields an empty array instead
            // of an exception.
            if (status == 66 || status == 0) // == OK
            {
                // The first pass only sizes the array; the second pass below fills it with the
                // same bit test, so the two loops must stay in step.
                for (int i = 0; i < 16; ++i)
                {
                    Int32 mask = (1 << i);
                    if ((temp & mask) > 0)
                    {
                        trace.TraceInformation("Found Switch ID: " + mask);
                        Console.WriteLine("Found Switch ID: " + mask);
                        cnt++;
                    }
                }
            }

            // Array size defines how many switches are supported "list"
            SupportedSwitches[] supportedSwitches = new SupportedSwitches[cnt];

            if (status == 66 || status == 0) // == OK
            {
                int i_count = 0;
                for (int i = 0; i < 16; ++i)
                {
                    Int32 mask = (1 << i);
                    if ((temp & mask) > 0)
                    {
                        trace.TraceInformation("Added Switch ID: "+mask);
                        Console.WriteLine("Added Switch ID: " + mask);
                        // Each entry is a single-bit mask rather than a bit index; for example,
                        // bit 11 gives 2048 (MemoryCardSwitch).
                        supportedSwitches[i_count].SwitchId = mask;
                        i_count++;
                    }
                }
            }
           
            return supportedSwitches;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.Mtc;
using Nokia.RD.MessageAPI.SosTest;

namespace Nokia.Chi.Product.DeviceControl
{
    /// <summary>
    /// This is implementation of IDeviceControl interface that allows 
    /// controlling the device, for example for reset and power off.
    /// Methods do make many common assumptions based on previous MVTD 
    /// and can have quite many checks in the method to detect various 
    /// errors easily on device side only.
    /// This is example only, but functional example.
    /// </summary>
    public class ChiDeviceControl : IChiDeviceControl, IInitializable, IReleasable
    {
        #region Member variables

        /// <summary>
        /// Messaging reference.
        /// Messages sent through reference, no need to create/Init more.
        /// </summary>
        private readonly Nokia.Chi.Connectivity.IChiConnection ChiConn;

        private IChiMessaging iChiMessaging;

        /// <summary>
        /// Has Dispose been called.
        /// </summary>
        private Boolean released;

        /// <summary>
        /// HAs InitializeMessaging been called.
        /// </summary>
        private Boolean initialized;

        private string connectionId;

        /// <summary>
        /// Debug print facility.
        /// </summary>
        private MarvinTraceSource trace;

        #endregion

        public IChiConnection ChiConnection
        {
            get
            {
                return this.ChiConn;
            }
        }
        
        /// <summary>
        /// Protected so that instances are made through CreateInstance. That keeps the
        /// per-connection registry and its reference count accurate.
        /// </summary>
        protected ChiDeviceControl(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // The id is stored so that Release can find this instance's entry in the registry.
            // After the final release it is set to an empty string.
            this.connectionId = ChiConnection.GetConnectionId();
            this.ChiConn = ChiConnection;

            MethodBase methodBase = MethodInfo.GetCurrentMethod();
            this.trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);

            this.trace.TraceInformation("{0} being initialized.", methodBase.Name);
            this.trace.TraceInformation("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }


        #region Instance Reference Counting
        /// <summary>
        /// One shared instance per connection id. CreateInstance counts each handout, and
        /// ReleaseInstance removes the entry once the count drops to zero.
        /// </summary>
        private static readonly Dictionary<string, ChiDeviceControl> ChiDeviceControlInstances;
        private static readonly object ChiDeviceControlInstancesFlagLock;

        private int ReferenceCount
        {
            get;
            set;
        }

        static ChiDeviceControl()
        {
            ChiDeviceControlInstancesFlagLock = new object();
            ChiDeviceControlInstances = new Dictionary<string, ChiDeviceControl>();
        }

        /// <summary>
        /// Creates an instance of the DeviceControl.
        /// </summary>
        /// <param name="ChiConnection">A Chi connection.</param>
        /// <returns>An instance of the DeviceControl.</returns>
        public static IChiDeviceControl CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Waits up to 5 seconds for the registry lock, then throws instead of blocking
            // forever. ReleaseInstance uses the same lock, so creating and releasing instances
            // never run at the same time.
            if (Monitor.TryEnter(ChiDeviceControlInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {

                // An instance is only built when none exists yet for this connection id. Later
                // calls with the same id get the existing object back and only raise its count.
                if (ChiDeviceControlInstances.ContainsKey(ChiConnection.GetConnectionId()) == false)
                {
                    ChiDeviceControlInstances[ChiConnection.GetConnectionId()] = new ChiDeviceControl(ChiConnection);
                }

                // Every call raises the count, including the one that created the instance. Each
                // CreateInstance therefore needs a matching Release.
                ChiDeviceControlInstances[ChiConnection.GetConnectionId()].ReferenceCount++;

                return ChiDeviceControlInstances[ChiConnection.GetConnectionId()];

            }
            finally
            {
                Monitor.Exit(ChiDeviceControlInstancesFlagLock);
            }
        }
        #endregion

        #region IInitializable Members

        /// <summary>
        /// Initialize Messaging for later use
        /// </summary>
        internal virtual void InitializeMessaging(IChiMessaging chiMessaging)
        {
            // Messaging is set up only once. Later calls, including one that passes a different
            // object, have no effect once iChiMessaging is set.
            if (iChiMessaging == null)
            {
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    // If no messaging object is supplied, one is created for this connection.
                    // Either way it is initialized before first use.
                    iChiMessaging = ChiMessaging.CreateInstance(ChiConnection);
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
        /// Initializes the connection for use.
        /// </summary>
        public void Initialize()
        {
            if (released)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            // Calling Initialize again on a shared instance is harmless. Messaging is set up only
            // on the first call.
            if (initialized)
            {
                return;
            }

            InitializeMessaging(null);
            initialized = true;
        }

        #endregion

        #region IInitializable / IReleasable helpers

        internal virtual bool IsReleased()
        {
            return released;
        }
        
        internal virtual bool IsInitialized()
        {
            return initialized;
        }

        #endregion

        #region IReleasable Members

        protected virtual void Release(bool releasing)
        {
            if (IsReleased())
            {
                return;
            }

            // The shared count is lowered first. If other holders still remain, the instance stays
            // usable and its state is not cleared.
            ReleaseInstance(connectionId);

            // ReferenceCount is read here after the registry lock has already been released.
            if (ReferenceCount > 0)
            {
                return;
            }

            if (this.iChiMessaging != null)
            {
                this.iChiMessaging.Release();
                this.iChiMessaging = null;
            }
            this.released = true;
            this.initialized = false;
            this.connectionId = string.Empty;
        }

        private static void ReleaseInstance(string connectionId)
        {
            if(Monitor.TryEnter(ChiDeviceControlInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {

                if (ChiDeviceControlInstances.ContainsKey(connectionId))
                {
                    ChiDeviceControl method = ChiDeviceControlInstances[connectionId];
                    method.ReferenceCount--;
                    if (method.ReferenceCount <= 0)
                    {
                        ChiDeviceControlInstances.Remove(connectionId);
                    }
                }

            }
            finally
            {
                Monitor.Exit(ChiDeviceControlInstancesFlagLock);
            }
        }

        /// <summary>
        /// Releases the connection.
        /// </summary>
        public void Release()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            Release(true);
            GC.SuppressFinalize(this);
        }


        #endregion

        #region Implmented Functions

        /// <summary>
        /// Default timeout used in many function
        /// </summary>
        private TimeSpan myTimeout = new TimeSpan(0, 0, 5); //default message timeout is 5 seconds

        /// <summary>
        /// Get/Set timeout value used when waiting messages to return in many messages.
        /// </summary>
        /// <returns>Timeout that is used in functions if custom timeout is not stated.</returns>
        public TimeSpan ConfigureTimeout
        {
            get
            {
                trace.TraceInformation("{0} get called.", MethodInfo.GetCurrentMethod().Name);
                return this.myTimeout;
            }

            set
            {                
                trace.TraceInformation("{0} set called.", MethodInfo.GetCurrentMethod().Name);
                // Zero is refused as well as negative values, so the timeout is always strictly
                // positive.
                if (value <= new TimeSpan(0, 0, 0))
                {
                    trace.TraceError("Device Control: Configure timeout does not allow negative ConfigureTimeout: " + value);
                    throw new InvalidDataException("Device Control: Configure timeout does not allow negative ConfigureTimeout.");
                }

                myTimeout = value;
                trace.TraceInformation("Device Control Timeout: " + myTimeout);
                Console.WriteLine("Device Control timeout: " + myTimeout);
            }
        }

        /// <summary>
        /// [Implmented function] This Service will power off the device.
        /// Power off the tested device, no need to connect cable to power it up again.
        /// No need to do more communications after this with device.
        /// </summary>
        /// <returns>Returns true if power off was succesfully received by phone, so device can start power off. False if some of the parameters were out of rage.</returns>
        public Boolean PowerOff()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            
            //form outgoing message
            IsiMessage outgoing = new IsiMessage();

            //Set resource what phone side service is going to use
            outgoing.Resource = MtcResource.ResourceId;

            //Set MessageID that indentifies that inside resource where to send the request
            outgoing.MessageId = (byte)0x03;

            //Transaction ID
            outgoing += (Byte)0x00;

            //Sub-block counter
            outgoing += (Byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(outgoing, true));

            IsiMessage response; //holder of response message

            // Any failure from messaging, not only a timeout, is reported as TimeoutException.
            // Only the type of the original exception goes into the message.
            try
            {   //send request message and wait response message back
                response = this.iChiMessaging.SendAndReceive(outgoing, myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));
            // A common message means the device did not answer this service. The auth variant asks
            // for authentication first; any other common message is treated as unsupported.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            //set up index to start fetching from response
            int responseFetch = 0;

            //Read record fields from response
            Byte responseStatus = response.IsiData[responseFetch];


            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // Only status 0 counts as success. Any other byte returns false.
            if (responseStatus == 0x00)
            {
                return true;
            }
            return false; //if there was an error
        }

        /// <summary>
        /// [Implmented function] This Service will send sleep command for the device which will cause it to fall asleep in given seconds.
        /// Reset and or set timeout to default for the tested device.
        /// </summary>
        /// <exception cref="InvalidDataException">When invlaid sleeptime value put to method. Sleeptime value is less than 0 or greter than 32767.</exception>
        /// <returns>Returns status from messaging that is what was received from response message.</returns>
        public int SleepTest(int sleeptime, Boolean reset)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            // Check the validity of the given value.
            if (sleeptime > 32767)
            {
                trace.TraceError("Sleep time was over maximum 32767, it was: " + sleeptime);
                throw new InvalidDataException("Sleep time was over maximum 32767, it was: " + sleeptime);
            }
            if (sleeptime < 0)
            {
                trace.TraceError("Sleep time was negative: " + sleeptime);
                throw new InvalidDataException("Sleep time was negative: " + sleeptime);
            }

            //form outgoing message
            IsiMessage outgoing = new IsiMessage();

            //Set resource what phone side service is going to use
            outgoing.Resource = MtcResource.ResourceId;

            //Set MessageID that indentifies that inside resource where to send the request
            outgoing.MessageId = (byte)0x05;
            
            Int32 sleeptimepart = 0;

            if (reset)
            {
                sleeptimepart |= 0x8000;
                trace.TraceInformation("Reset activated in sleep comand.");
                Console.WriteLine("Reset activated in sleep comand.");
            }
            
            // Adds the sleep time into the low 15 bits, under the reset flag in bit 15. The range
            // check above keeps sleeptime within 0..32767, so it can never reach bit 15. Example:
            // 300 seconds with reset gives 0x8000 | 0x012C = 0x812C.
            sleeptimepart |= sleeptime;
            trace.TraceInformation("Sleep time + reset bit was set to: " + sleeptimepart);
            Console.WriteLine("Sleep time + reset bit was set to: {0}", sleeptimepart);
            // Only the low 16 bits are sent, high byte first: for 0x812C that is 0x81 and then
            // 0x2C. Widening a larger value here would silently drop bits, so keep the range check
            // above.
            outgoing += HelperFunctions.LMidByteOfDWord((UInt32)sleeptimepart);
            outgoing += HelperFunctions.LoByteOfDWord((UInt32)sleeptimepart);

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(outgoing,true));

            IsiMessage response; //holder of response message

            try
            {   //send request message and wait response message back
                response = this.iChiMessaging.SendAndReceive(outgoing, myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}",MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response,false));
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!",MethodInfo.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            //set up index to start fetching from response
            int responseFetch = 0;

            // Returns the device's status byte as it is, so 0 to 255.
            Byte status = response.IsiData[responseFetch];            
            
            Console.WriteLine("Response status: " + status);
            trace.TraceInformation("Response status: " + status);
            return status;
        }

        /// <summary>
        /// [Implemented function] This Service will read the current device state and the target device state.
        /// </summary>
        /// <returns>Returns DeviceModes "Current state" and "Target state" of the device What requested was send to be told was device going to that state.</returns>
        public DeviceState ReadDeviceState()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            
            //form outgoing message
            IsiMessage outgoing = new IsiMessage();

            //Set resource what phone side service is going to use
            outgoing.Resource = MtcResource.ResourceId;

            //Set MessageID that indentifies that inside resource where to send the request
            outgoing.MessageId = (Byte)0x02;

            // Several requests set SenderObject to 0x01 here. PowerOff, SleepTest and
            // CallSetAutoanswerModeOn leave it at its default.
            outgoing.SenderObject = 0x01;

            //Transaction ID
            outgoing += (Byte)0x00;

            //Sub-block counter
            outgoing += (Byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(outgoing,true));

            IsiMessage response; //holder of response message

            try
            {   
                //send request message and wait response message back
                response = this.iChiMessaging.SendAndReceive(outgoing, myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}",MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response,false));
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!",MethodInfo.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            //set up index to start fetching from response
            int responseFetch = 0;

            //Store response fields
            DeviceState deviceState = new DeviceState();
            // Both bytes are cast straight to DeviceMode without checking the value. A byte
            // outside the enum becomes an unnamed DeviceMode value.
            deviceState.CurrentState = (DeviceMode)response.IsiData[responseFetch];

            trace.TraceInformation("Current state: " + deviceState.CurrentState);
            Console.WriteLine("\nCurrent state: {0}",deviceState.CurrentState);
            
            responseFetch ++; //increase by one to get next byte
            deviceState.TargetState = (DeviceMode)response.IsiData[responseFetch];

            trace.TraceInformation("Target state: " + deviceState.TargetState);
            Console.WriteLine("Target state: {0}",deviceState.TargetState);
            
            return deviceState;
        }

        /// <summary>
        /// [Implmented function] This Service will send autoanswer off to given modem.
        /// </summary>
        /// <param name="modem">Modem identifier. 0 to 11, 255 = all modems.</param>
        /// <returns>Returns status from messaging that is what was received from response message.</returns>
        public int CallSetAutoanswerModeOff(int modem)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            
            //form outgoing message
            IsiMessage outgoing = new IsiMessage();

            //Set resource what phone side service is going to use
            outgoing.Resource = SosTestResource.ResourceId;

            //Set MessageID that indentifies that inside resource where to send the request
            outgoing.MessageId = (Byte)0x04;

            outgoing.SenderObject = 0x01;

            //modem id, 0 to 11, 255 = all
            outgoing += (Byte)modem;

            //command type: autoanswer off
            outgoing += (Byte)0x11;

            //Transaction ID
            outgoing += (Byte)0x00;

            //sub-block count
            outgoing += (Byte)0x00;
            
            //Duration MSB
            outgoing += (Byte)0x00;

            //Duration LSB
            outgoing += (Byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(outgoing,true));

            IsiMessage response; //holder of response message

            try
            {
                //send request message and wait response message back
                response = this.iChiMessaging.SendAndReceive(outgoing, myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}",MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response,false));
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!",MethodInfo.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            Byte responseModem;
            // In this reply the modem id comes second, after one leading byte, and there is no
            // separate status byte. Index 1 is returned to the caller as its result.
            responseModem = response.IsiData[1]; //fetch modem id (no status byte in response to ontrol service)

            Console.WriteLine("Response status: " + responseModem);
            trace.TraceInformation("Response status: " + responseModem);
            return responseModem;
        }

        /// <summary>
        /// [Implmented function] This Service will send autoanswer on to given modem.
        /// </summary>
        /// <param name="modem">0 to 11, 255 = all</param>
        /// <param name="rfMode">RF-mode: RF-ON: 0x01; RF-OFF 0x02</param>
        /// <param name="oper">Operator or test network: Test network 0x01; Operator 0x02; Sim Selection = 0xFF</param>
        /// <returns>Returns status from messaging that is what was received from response message.</returns>
        public int CallSetAutoanswerModeOn(int modem, NetworkRfMode rfMode, Operator oper)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            //form outgoing message
            IsiMessage outgoing = new IsiMessage();

            //Set resource what phone side service is going to use
            outgoing.Resource = SosTestResource.ResourceId;

            //Set MessageID that indentifies that inside resource where to send the request
            outgoing.MessageId = (Byte)0x04;

            //modem id, 0 to 11, 255 = all
            outgoing += (Byte)modem;

            //command type: autoanswer on
            outgoing += (Byte)0x10;

            //Transaction ID
            outgoing += (Byte)0x00;

            //sub-block count
            outgoing += (Byte)0x00;
            
            //Duration MSB
            outgoing += (Byte)0x00;
            //Duration LSB
            outgoing += (Byte)0x01;

            // These two fixed bytes come before the called-party field. The four bytes written by
            // the switch below must follow them directly.
            outgoing += (Byte)0xB4;
            outgoing += (Byte)0x08;
            
            //Called party selection
            switch (oper)
            {
                case Operator.ProductionTester:       //Test network 0x01
                    outgoing += (byte)0x00;
                    outgoing += (byte)0x01;
                    outgoing += (byte)0x00;
                    outgoing += (byte)0x01;
                    break;
                case Operator.NokiaTestNetwork:      //Operator 0x02
                    outgoing += (byte)0x00;
                    outgoing += (byte)0x07;
                    outgoing += (byte)0x00;
                    outgoing += (byte)0xF4;
                    break;
                case Operator.SimCardSelection:       //Sim Selection = 0xFF
                    outgoing += (byte)0xFF;
                    outgoing += (byte)0xFF;
                    outgoing += (byte)0xFF;
                    outgoing += (byte)0xFF;
                    break;
            }

            // An Operator value not covered by the switch adds no called-party bytes. In that case
            // the RF mode byte moves four places earlier in the message.
            outgoing += (Byte) rfMode;

            // Trailing byte that ends the request. The device side may count on this total length,
            // so keep it.
            outgoing += (Byte)0x00; //filler or own field

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(outgoing,true));

            IsiMessage response; //holder of response message

            try
            {
                //send request message and wait response message back
                response = this.iChiMessaging.SendAndReceive(outgoing, myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}",MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response,false));
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!",MethodInfo.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            //struct resource_subblock_s or struct resource_full_s
            Byte responseModem;
            // Same layout as the auto-answer off reply: the value returned as status is the byte
            // at index 1.
            responseModem = response.IsiData[1]; //fetch modem id (no status byte in response to ontrol service)

            Console.WriteLine("Response status: " + responseModem);
            trace.TraceInformation("Response status: " + responseModem);
            return responseModem;
        }

        /// <summary>
        /// [Implmented function] This Service will query network information from the device.
        /// </summary>
        /// <param name="modem">Modem identifier. 0 to 11, 255 = all modems.</param>
        /// <returns>Returns NetworkInfo struct with details which it gets from response from phone.</returns>
        public NetworkInfo CallGetNetworkState(int modem)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            
            //form outgoing message
            IsiMessage outgoing = new IsiMessage();

            //Set resource what phone side service is going to use
            outgoing.Resource = SosTestResource.ResourceId;

            //Set MessageID that indentifies that inside resource where to send the request
            outgoing.MessageId = (Byte)0x04;

            outgoing.SenderObject = 0x01;
            
            //modem id, 0x00 - 0x0B, 0xFF = all
            outgoing += (Byte)modem;

            //command type: get network info
            outgoing += (Byte)0x13;

            //Transaction ID
            outgoing += (Byte)0x00;

            //sub-block count
            outgoing += (Byte)0x00;
            
            //Duration MSB
            outgoing += (Byte)0x00;
            //Duration LSB
            outgoing += (Byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(outgoing,true));

            IsiMessage response; //holder of response message

            try
            {   
                //send request message and wait response message back
                response = this.iChiMessaging.SendAndReceive(outgoing, myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}",MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response,false));
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!",MethodInfo.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            //struct sosnetwork_sos_ind_s
            int responseFetch = 0;

            //get modemid
            int responseModemId = response.IsiData[responseFetch];
            responseFetch ++;

            //get status
            Byte responseStatus = response.IsiData[responseFetch];
            Console.WriteLine("Response status: " + responseStatus);
            trace.TraceInformation("Response status: " + responseStatus);

            //skip status byte
            responseFetch ++;

            //skip filler byte
            responseFetch ++;

            //skip sender object field
            responseFetch ++;
            
            //skip length field
            responseFetch ++;

            //sub-block count
            Byte networkCount = response.IsiData[responseFetch]; 

            NetworkInfo retVal = new NetworkInfo(); //holder S

            //save values from response to holder struct
            retVal.ModemId = responseModemId;
            retVal.ResponseStatus = responseStatus;
            
            //if there are sub-blocks and device returned status that does not mean error we can continue
            if (networkCount > 0 && responseStatus == 0x00)
            {
                responseFetch++;
                byte modemResult = response.IsiData[responseFetch];

                // Only sub-block id 178 is decoded. Any other id is reported through
                // ResponseStatus 0x40, and the other network fields keep their default values.
                switch (modemResult)
                {
                        //network info sub-block
                    case (178):
                        // Steps past the sub-block id and the following header byte so that
                        // reading starts at the band field.
                        responseFetch++;
                        responseFetch++;
             
                        //fetch ms byte for network band information
                        Byte networkBand = response.IsiData[responseFetch];
                        responseFetch++;

                        //fetch ls byte for network band information
                        Byte networkBandLs = response.IsiData[responseFetch];
                        retVal.NetBandInfo = (NetworkBandInfo)HelperFunctions.MsLsToWord(networkBand, networkBandLs);
                        responseFetch++;

                        // Each two-byte field is read most significant byte first, and the index
                        // then moves forward by two. The steps above must keep this alignment, or
                        // every field after a misstep is read from the wrong offset.
                        retVal.InfoMnc = HelperFunctions.MsLsToWord(response.IsiData[responseFetch], response.IsiData[responseFetch + 1]);
                        responseFetch++;
                        responseFetch++;

                        retVal.InfoMcc = HelperFunctions.MsLsToWord(response.IsiData[responseFetch], response.IsiData[responseFetch + 1]);
                        responseFetch++;
                        responseFetch++;

                        //Signal strenght (called like this due historical reasons)
                        retVal.SignalStrenght = HelperFunctions.MsLsToWord(response.IsiData[responseFetch], response.IsiData[responseFetch + 1]);
                        responseFetch++;
                        responseFetch++;

                        retVal.SnrsStrenght = HelperFunctions.MsLsToWord(response.IsiData[responseFetch], response.IsiData[responseFetch + 1]);
                        break;
                    default:
                        {
                            // 0x40 is set here by this library itself, not taken from the device.
                            // It lets callers tell an unknown sub-block apart from the device's
                            // own status.
                            retVal.ResponseStatus = 0x40;
                            trace.TraceWarning("Device returned wrong SB in msg.");
                            trace.TraceWarning("Device return SBid as {0}", modemResult);
                            break;
                        }
                }
            }
            else
            {
                trace.TraceWarning("Device returned non-zero to status or there was not SB in msg.");
                trace.TraceWarning("Device return Status as {0}", responseStatus);
                trace.TraceWarning("Device return SB count as {0}", networkCount);
            }

            return retVal;
        }

        /// <summary>
        /// [Implemented function] This Service will query Call state from the device.
        /// Where SosCallStatus means following: TEST_CALL_UNKNOWN = 0 (in all modems), TEST_CALL_IDLE = 1 (in all modems), 
        /// TEST_CALL_RINGING = 2 (Incoming call and possible to answer), TEST_CALL_ACTIVE = 3 (In active call), 
        /// TEST_CALL_HOLD = 4 (In call that is hold/on background) and TEST_CALL_IDLE2 = (has ended).
        /// </summary>
        /// <param name="modem">Modem identifier. 0 to 11, 255 = all modems.</param>
        /// <returns>Returns enum CallStatus.</returns>
        public CallStatus CallGetCallState(int modem)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            
            //form outgoing message
            IsiMessage outgoing = new IsiMessage();

            //Set resource what phone side service is going to use
            outgoing.Resource = SosTestResource.ResourceId;

            //Set MessageID that indentifies that inside resource where to send the request
            outgoing.MessageId = (Byte)0x04;

            outgoing.SenderObject = 0x01;

            //modem id, 0x00 - 0x0B, 0xFF = all
            outgoing += (Byte)modem;

            //command type: get call state
            outgoing += (Byte)0x14;
            
            //Transaction ID
            outgoing += (Byte)0x00;
            
            //sub-block count
            outgoing += (Byte)0x00;
            
            //Duration MSB
            outgoing += (Byte)0x00;
            //Duration LSB
            outgoing += (Byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(outgoing,true));

            IsiMessage response; //holder of response message

            try
            {
                //send request message and wait response message back
                response = this.iChiMessaging.SendAndReceive(outgoing, myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}",MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response,false));
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!",MethodInfo.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            //struct sostest_call_status_s
            int responseFetch = 1;

            //get status from response
            Byte responseStatus = response.IsiData[responseFetch];
            
            //first fetch is responseStatus
            responseFetch++;
            
            //First skip filler byte
            responseFetch ++;

            //skip sender object field
            responseFetch ++;
            
            //skip length field
            responseFetch ++;

            // Reads the sub-block count byte. Only a count of exactly 1 leads to reading a call
            // status; any other count leaves TestCallUnknown.
            Byte existsCall = response.IsiData[(Int32)responseFetch];

            Console.WriteLine("Response status: " + responseStatus);
            trace.TraceInformation("Response status: " + responseStatus);

            CallStatus retVal = CallStatus.TestCallUnknown; //default value if device did not return any (known) value
            
            if (responseStatus == 0x00 && existsCall == 1) 
            {
                responseFetch ++;
                responseFetch ++;
                responseFetch ++;
                // The call status is three bytes past the sub-block count, after the sub-block
                // header. A byte value outside the CallStatus members is cast as it is, without
                // any check.
                retVal = (CallStatus)response.IsiData[(Int32)responseFetch];

                System.Console.WriteLine("Call status: " + retVal);
                trace.TraceInformation("Call status: " + retVal);
            }
            return retVal;
        }

        /// <summary>
        /// [Implemented function] Changes the current device mode (MTC State) with given state.
        /// State will automatically return to STATE_MTC_STANDARD, which resourses be used in MTC State is not changed to be different
        /// when moving between these states (for exapmle from STATE_MTC_AUTOBOOT to STATE_MTC_ENSAFE)
        /// </summary>
        /// <param name="state">Enum as state, see enum DeviceMode values and explanation to see which are allowed.</param>
        /// <returns>Returns status from messaging that is what was received from response message.</returns>
        public int ChangeDeviceEnoswState(DeviceMode state)
        {
            // The enum's numeric value is passed on unchanged to the int overload, which builds
            // and sends the request.
            int ret = ChangeDeviceEnoswState((int)state);
            return ret;
        }

        /// <summary>
        /// [Overloaded function - uses byte value instead of DeviceMode enum]
        /// Changes the current device mode (MTC State) with given state.
        /// State will automatically return to STATE_MTC_STANDARD, which resourses be used in MTC State is not changed to be different
        /// when moving between these states (for exapmle from STATE_MTC_AUTOBOOT to STATE_MTC_ENSAFE)
        /// </summary>
        /// <param name="state">Integer as state, correct values are 0x0 - 0x09: 0x00 = MTC_STANDARD, 0x01 = MTC_OFFLINE, 0x02 = MTC_DEAD, 0x03 = MTC_STANDBY_ENSAFE, 0x04 = ENSAFE_RESTART, 0x05 = MTC_PRODUCTION, 0x06 = MTC_DEVICE_LOCK, 0x07 = MTC_AUTOBOOT, 0x09 = MTC_DATA_EXPORT. 0x08 is deprecated.</param> 
        /// <returns>Returns status from messaging that is what was received from response message.</returns>
        public int ChangeDeviceEnoswState(int state)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            //form outgoing message

            IsiMessage outgoing = new IsiMessage();

            //Set resource what phone side service is going to use
            outgoing.Resource = MtcResource.ResourceId;

            //Set MessageID that indentifies that inside resource where to send the request
            outgoing.MessageId = (Byte)0x01;

            outgoing.SenderObject = 0x01;

            //DeviceMode mode
            outgoing += (Byte)state;

            //Filler byte
            outgoing += (Byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(outgoing,true));

            IsiMessage response;

            try
            {   //ask for response message and wait response message
                response = this.iChiMessaging.SendAndReceive(outgoing, myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}",MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response,false));

            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!",MethodInfo.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            //set up index to start fetching from response
            int responseFetch = 0;

            //fetch status from message
            Byte status = response.IsiData[responseFetch];
            
            Console.WriteLine("Response status: " + status);
            trace.TraceInformation("Response status: " + status);
            return status;
        }

        /// <summary>
        /// [Implemented function] Get The Device Enosw State, used in tests and pre-conditions. 
        /// Returns ModeTransitionOngoing when the target state differs from the current state.
        /// Prefer ReadDeviceState to see both states.
        /// </summary>
        /// <returns>Returns DeviceMode what is last known mode of the device</returns>
        public DeviceMode GetDeviceEnoswState()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            // ReadDeviceState runs the same initialized and released checks again and sends one
            // request to the device.
            DeviceState readState = this.ReadDeviceState();

            // If current and target states differ, the device is still moving between modes, so
            // the sentinel value is returned instead of either state. Callers that need both
            // states should use ReadDeviceState.
            if (readState.CurrentState != readState.TargetState)
            {
                return DeviceMode.ModeTransitionOngoing;
            }
            return readState.CurrentState;
        }

        #endregion
    }
}

/*
 * Gives shared, reference-counted access to a device's identity data over one Chi connection. The
 * product type is read through the FUSE product identification services; PSN, hardware and
 * software version, IMEI and basic product code are read or written by JSON messages sent with
 * SendAndReceive. CreateInstance hands out one object per connection id from a static map and
 * counts its holders, and the caller must then call Initialize, which builds and initializes the
 * messaging object. Every public read or write first checks that the object is initialized and not
 * released, and each write checks its input length, sends the message and reads the value back,
 * returning true only on a match. Release decrements the count and frees the messaging only when
 * the last holder lets go.
 */
namespace Nokia.Chi.Product.EnoSWInformation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Threading;

    using FuseLib;
    using Newtonsoft.Json.Linq;
    using Nokia.Chi.Connectivity;
    using Nokia.Chi.Connectivity.FuseAdaptation;
    using Nokia.Chi.Connectivity.JsonMessaging;
    using Nokia.Chi.Connectivity.JsonMessaging.Messages;
    using Nokia.Marvin.Utilities;

    /// <summary>
    /// Class that provides Fuse specific services.
    /// </summary>
    public class ChiEnoSWInformation : IChiEnoSWInformation, IInitializable, IReleasable
    {
        /// <summary>
        /// Map from connection id to the one shared instance for that connection; it is only read
        /// or changed while ChiInformationInstancesFlagLock is held, in CreateInstance and
        /// ReleaseInstance.
        /// </summary>
        private static readonly Dictionary<string, ChiEnoSWInformation> ChiInformationInstances;
        /// <summary>
        /// Guards the instance map and the reference counts; both users wait at most 5000 ms for it
        /// before throwing.
        /// </summary>
        private static readonly object ChiInformationInstancesFlagLock;
        /// <summary>
        /// The connection given at construction; ReadIdentityValue also casts it to
        /// IChiFuseConnection to reach the detection and connection services.
        /// </summary>
        private readonly IChiConnection ChiConn;
        /// <summary>
        /// Messaging object used for every JSON request; null until InitializeMessaging succeeds,
        /// and null again after the last Release.
        /// </summary>
        private IJsonMessaging iChiMessaging;
        private bool released = false;
        private bool initialized = false;
        /// <summary>
        /// Key under which this instance sits in the map, taken once from the connection in the
        /// constructor so that ReleaseInstance removes the same entry CreateInstance added; set to
        /// an empty string after full release.
        /// </summary>
        private string connectionId = null;
        private MarvinTraceSource trace;
        /// <summary>
        /// Exposes the connection this instance was built for; InitializeMessaging passes it to
        /// JsonMessaging.CreateInstance.
        /// </summary>
        public IChiConnection ChiConnection { get { return this.ChiConn; } }

        /// <summary>
        /// Creates the lock and the map once for the type, before any factory call can use them.
        /// </summary>
        static ChiEnoSWInformation()
        {
            ChiInformationInstancesFlagLock = new object();
            ChiInformationInstances = new Dictionary<string, ChiEnoSWInformation>();
        }

        /// <summary>
        /// Reply timeout for each SendAndReceive call. TimeSpan ticks are 100 ns, so 10,000,000 /
        /// 20 = 500,000 ticks, which is 50 ms. Because instances are shared per connection id, a
        /// change through ConfigureTimeout affects every holder of that connection.
        /// </summary>
        TimeSpan myTimeout = new TimeSpan(10000000 / 20);
        /// <summary>
        /// Constructor. Note: sub-classing is allowed but final subclass constructor must be public.
        /// </summary>
        protected ChiEnoSWInformation(IChiConnection ChiConnection)
        {
            // A null connection is rejected before GetConnectionId would be called on it.
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            this.connectionId = ChiConnection.GetConnectionId();
            this.ChiConn = ChiConnection;

            // The trace source is named after the namespace of the declaring type, and its first
            // entries record the constructor name and the executing assembly's name and version.
            MethodBase me = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(me.DeclaringType.Namespace);
            trace.TraceInformation("{0} being initialized.", me.Name);
            trace.TraceInformation("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>
        /// Number of CreateInstance calls for this connection id not yet matched by Release; it is
        /// changed only under the map lock. An instance built directly by a subclass, outside the
        /// map, keeps 0.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Static factory method for creating new instances. This is the recommended way to create new instances if Initialize() or Release() are not called explicitly by the consumer.
        /// Subclass must provide their own method with appropriate return type. Releasing done automatically in case CreateInstance is used to create the instance.
        /// </summary>
        public static ChiEnoSWInformation CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Waits up to 5000 ms for the lock and throws instead of blocking longer; the
            // try/finally starts only after the lock is taken, so Exit never runs without it.
            if (!Monitor.TryEnter(ChiInformationInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // The first call for an id constructs the instance and later calls reuse it.
                // Example: two calls with id "A" return the same object with ReferenceCount 2. The
                // factory does not call Initialize, so each caller still must.
                if (!ChiInformationInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    ChiInformationInstances[ChiConnection.GetConnectionId()] = new ChiEnoSWInformation(ChiConnection);
                }

                ChiInformationInstances[ChiConnection.GetConnectionId()].ReferenceCount++;
                // The same shared object goes to every holder, so initialization state, timeout
                // and messaging are common to all of them.
                return ChiInformationInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiInformationInstancesFlagLock);
            }
        }

        /// <summary>
        /// Initializes messaging.
        /// </summary>
        internal virtual void InitializeMessaging(IJsonMessaging chiMessaging)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // Only the first successful call sets the messaging; once it is set, later calls do
            // nothing and ignore their argument. A null argument makes a new JsonMessaging object
            // for this connection.
            if (this.iChiMessaging == null)
            {
                if (chiMessaging != null)
                {
                    this.iChiMessaging = chiMessaging;
                }
                else
                {
                    this.iChiMessaging = JsonMessaging.CreateInstance(this.ChiConnection);
                }

                // If the messaging's Initialize throws, the field goes back to null so a later
                // Initialize call retries from scratch, and the original exception is rethrown
                // with its stack.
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

        /// <summary>
        /// Post-constructor/factory part of initialization. Call methods in this class only after Initialize has been called.
        /// Subclass must call parent implementation.
        /// </summary>
        public void Initialize()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // A released instance cannot be brought back; CreateInstance makes a fresh object once
            // the old map entry has been removed.
            if (this.released)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            // Every holder of a shared instance may call Initialize; only the first call does
            // work.
            if (this.initialized)
            {
                return;
            }

            // The flag is set only after messaging is ready, so a failure here leaves the instance
            // uninitialized and Initialize can be called again.
            this.InitializeMessaging(null);

            this.initialized = true;
        }

        internal virtual bool IsReleased()
        {
            return this.released;
        }

        internal virtual bool IsInitialized()
        {
            return this.initialized;
        }

        /// <summary>
        /// Releases all resources. Subclass must release its own resources and call parent implementation.
        /// </summary>
        /// <param name="releasing"> called from Dispose method.</param>
        protected virtual void Release(bool releasing)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // A call after full release is ignored.
            if (this.IsReleased())
            {
                return;
            }

            // Each call gives back one hold under the map lock before anything is freed; the map
            // entry is removed when the count reaches zero or below.
            ReleaseInstance(this.connectionId);
            // Other holders remain, so the messaging stays open. Example: with count 2, the first
            // Release drops it to 1 and returns here; the second drops it to 0, removes the map
            // entry and goes on to free the messaging.
            if (this.ReferenceCount > 0)
            {
                return;
            }

            if (this.iChiMessaging != null)
            {
                this.iChiMessaging.Release();
                this.iChiMessaging = null;
            }

            // After this, initialized is false, so the public methods report "Not initialized."
            // through their first check rather than ObjectDisposedException.
            this.released = true;
            this.initialized = false;
            this.connectionId = string.Empty;
        }

        /// <summary>
        /// Decrements the count of the mapped instance for this id and drops the entry when no
        /// holders remain, using the same 5000 ms lock wait as CreateInstance.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            if (!Monitor.TryEnter(ChiInformationInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // An id not in the map, such as that of an instance created outside
                // CreateInstance, leaves every count unchanged.
                if (ChiInformationInstances.ContainsKey(connectionId))
                {
                    ChiEnoSWInformation instance = ChiInformationInstances[connectionId];
                    instance.ReferenceCount--;
                    if (instance.ReferenceCount <= 0)
                    {
                        ChiInformationInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiInformationInstancesFlagLock);
            }
        }

        /// <summary>
        /// Releases all resources.
        /// </summary>
        public void Release()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // Gives back one hold; whether anything is freed depends on the count left in
            // Release(bool).
            this.Release(true);
            GC.SuppressFinalize(this);
        }

        #region Fuse product info reading
        /// <summary>
        /// Reads an identity value from the Fuse.
        /// </summary>
        /// <param name="productIdentificationValueType">What to read.</param>
        /// <returns>The identity value read, or an empty string if it cannot be read.</returns>
        private string ReadIdentityValue(EnumProductIdentification productIdentificationValueType)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            try
            {
                // A connection that is not an IChiFuseConnection gives null here, and the member
                // access below throws NullReferenceException, which the catch turns into an empty
                // result.
                IChiFuseConnection FuseConn = ChiConn as IChiFuseConnection;

                // Both services come from the connection's detection object; the FUSE connection
                // identifier is looked up from the Chi connection id each time it is needed.
                ProductPresence pRes = FuseConn.GetDetection().ProductPresence;
                ProductIdentification pProductIdentification = FuseConn.GetDetection().ProductIdentification;
                EnumDtlProductPresenceState eRes = pRes.ReadProductPresence(FuseConn.GetConnectionServices().GetConnectionIdentifier(ChiConn.GetConnectionId()));
                // Identity is read only when the product is reported present; any other state is
                // traced and yields an empty string.
                if (eRes == EnumDtlProductPresenceState.eDtlProductStatePresent)
                {
                    // The enum value is cast to uint and used both as the requested value mask and
                    // as the bit tested in AvailableIdentificationValues; a value the product does
                    // not report gives an empty string, and so does a null from GetIdentityValue.
                    ProductIdentity productIdentity = pProductIdentification.ReadProductIdentity
                    (FuseConn.GetConnectionServices().GetConnectionIdentifier(ChiConn.GetConnectionId()),
                        ((uint)(productIdentificationValueType)));
                    if ((productIdentity.AvailableIdentificationValues & ((uint)(productIdentificationValueType))) != 0)
                    {
                        string identityValue = productIdentity.GetIdentityValue(productIdentificationValueType) ?? string.Empty;
                        return identityValue;
                    }
                }
                else
                {
                    trace.TraceError("Wrong connection state: {0}, reading info failed!", eRes);
                }
            }
            catch (Exception e)
            {
                // Every exception is swallowed here; callers see only an empty string, with the
                // message in the trace.
                trace.TraceError("Reading info failed: exception: {0}", e.Message);
            }
            // Reached when the product is absent, the value is unavailable or an exception was
            // caught.
            this.trace.TraceInformation("No product identification available from the Fuse. Basic device information not set ?");
            return string.Empty;
        }
        #endregion  //Fuse product info reading
        
        /// <summary>
        /// The new timeout applies to later SendAndReceive calls; the property does not check
        /// initialization or release.
        /// </summary>
        public TimeSpan ConfigureTimeout
        {
            get
            {
                trace.TraceInformation("{0} get called.", MethodInfo.GetCurrentMethod().Name);

                return myTimeout;
            }
            set
            {
                trace.TraceInformation("{0} set called.", MethodInfo.GetCurrentMethod().Name);

                myTimeout = value;
            }
        }

        /// <summary>
        /// Returns the product type through the FUSE identification path, not messaging, so it
        /// gives an empty string instead of throwing when the value cannot be read; it still needs
        /// Initialize first.
        /// </summary>
        public string GetTypeDesignator()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            // The console line is written in addition to the trace entry.
            Console.WriteLine("GetTypeDesignator()");
            string result_td = this.ReadIdentityValue(EnumProductIdentification.eProductIdentificationProductType);

            return result_td;


        }

        public string GetPsn()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            Console.WriteLine("\r ReadPsn():");
                
            // Sends the PSN read request and waits at most myTimeout for the reply.
            var message = new GetPsnMessage();
            Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20.JsonRpcResponse response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(message, this.myTimeout);
            }
            catch (Exception e)
            {
                // Any exception from messaging, not only a timeout, becomes a TimeoutException
                // whose message holds only the original exception's type name; the original is not
                // attached as inner exception.
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + e.GetType());
            }
            // A non-null Result is parsed by the response class; otherwise the Error object is
            // turned to text and parsed again so that its "code" and "message" members can go into
            // the trace and the thrown InvalidOperationException.
            var psnResp = new PsnReadResponse(response);
            if (psnResp.Result != null)
            {
                return psnResp.ParseReadResult();
            }
            else
            {
                string jstr = psnResp.Error.ToString();
                JObject jo = JObject.Parse(jstr);
                // SelectToken returns null for a missing member, and the concatenation then adds
                // nothing for it.
                string ss = "Json result null! Error code: " + jo.SelectToken("code") + ", message: " + jo.SelectToken("message");
                trace.TraceError(ss);
                throw new InvalidOperationException(ss);
            }

        }

        /// <summary>
        /// Reads the hardware version the same way GetPsn reads the PSN; WriteHwid uses it to check
        /// its write.
        /// </summary>
        public string GetHwVersion()
        {       
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            Console.WriteLine("\r\nGetHWversion()");

            var message = new GetHwVersionMessage();
            Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20.JsonRpcResponse response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(message, this.myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + e.GetType());
            }
            // A non-null Result is parsed into the version text; otherwise the error code and
            // message are traced and thrown.
            var getHwResp = new GetHwVersionResponse(response);
            if (getHwResp.Result != null)
            {
                return getHwResp.ParseReadResult();
            }
            else
            {
                string jstr = getHwResp.Error.ToString();
                JObject jo = JObject.Parse(jstr);
                string ss = "Json result null! Error code: " + jo.SelectToken("code") + ", message: " + jo.SelectToken("message");
                trace.TraceError(ss);
                throw new InvalidOperationException(ss);
            }
        }

        /// <summary>
        /// Reads the software version by the same send, convert and parse steps as the other read
        /// methods; no write counterpart uses it.
        /// </summary>
        public string GetSwVersion()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            Console.WriteLine("\r\nGetSwVersion()");

            var message = new GetSwVersionMessage();
            Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20.JsonRpcResponse response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(message, this.myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + e.GetType());
            }
            // A non-null Result is parsed into the version text; otherwise the error code and
            // message are traced and thrown.
            var getSwVerResp = new GetSwVersionResponse(response);
            if (getSwVerResp.Result != null)
            {
                return getSwVerResp.ParseReadResult();
            }
            else
            {
                string jstr = getSwVerResp.Error.ToString();
                JObject jo = JObject.Parse(jstr);
                string ss = "Json result null! Error code: " + jo.SelectToken("code") + ", message: " + jo.SelectToken("message");
                trace.TraceError(ss);
                throw new InvalidOperationException(ss);
            }
        }

        /// <summary>
        /// Reads the IMEI with the same request and reply handling as GetPsn.
        /// </summary>
        public string GetImei()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            Console.WriteLine("GetImei()");

            var message = new GetImeiMessage();
            Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20.JsonRpcResponse response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(message, this.myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was:" + e.GetType().ToString());
            }
            // A non-null Result is parsed into the IMEI text; otherwise the error code and message
            // are traced and thrown.
            var getImeiResp = new GetImeiResponse(response);
            if (getImeiResp.Result != null)
            {
                return getImeiResp.ParseReadResult();
            }
            else
            {
                string jstr = getImeiResp.Error.ToString();
                JObject jo = JObject.Parse(jstr);
                string ss = "Json result null! Error code: " + jo.SelectToken("code") + ", message: " + jo.SelectToken("message");
                trace.TraceError(ss);
                throw new InvalidOperationException(ss);
            }
        }

        public bool WritePsn(string psn)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            Console.WriteLine("\r\nWritePSN()");

            // Only the length is checked: exactly 9 characters; other lengths are traced and
            // rejected with InvalidDataException before anything is sent.
            if (psn.Length != 9)
            {
                trace.TraceError("PSN string was not 9 characters long, it lenght was: " + psn.Length);
                trace.TraceError("PSN string was not 9 characters long, string was: " + psn);
                throw new InvalidDataException("PSN string was not 9 characters long. " + this.ToString());
            }

            var message = new WritePsnMessage(psn);
            Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20.JsonRpcResponse response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(message, this.myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + e.GetType());
            }

            // Only a reply with no Result and a non-null Error counts as a device error here; a
            // null reply, or one with a Result, goes on to the read-back check.
            if (response != null && response.Result == null && response.Error != null)
            {
                string jstr = response.Error.ToString();
                JObject jo = JObject.Parse(jstr);
                string ss = "Json result null! Error code: " + jo.SelectToken("code") + ", message: " + jo.SelectToken("message");
                trace.TraceError(ss);
                throw new InvalidOperationException(ss);
            }
            
            // Verifies the write by reading the PSN back with GetPsn, which may itself throw; the
            // comparison is an exact, case-sensitive string match, so writing "12345678A" and
            // reading back "12345678a" returns false.
            string result = GetPsn();
            if (result == psn)
            {
                trace.TraceInformation("PSN writing successful: result: {0}", result);
                return true;
            }

            trace.TraceError("PSN writing failed: result: {0} vs. requested: {1}", result, psn);
            return false;

        }

        public bool WriteHwid(string hwid)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            Console.WriteLine("WriteHWID()");

            // Exactly 4 characters are required; the exception message here holds only this
            // object's ToString.
            if (hwid.Length != 4)
            {
                trace.TraceError("HWID string was not 4 characters long, it lenght was: " + hwid.Length);
                trace.TraceError("HWID string was not 4 characters long, string was: " + hwid);
                throw new InvalidDataException(this.ToString());
            }

            var message = new WriteHwVersionMessage(hwid);
            try
            {
                // The reply is discarded, so an error reply is not inspected; success is judged
                // only by reading the hardware version back and comparing it.
                this.iChiMessaging.SendAndReceive(message, this.myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + e.GetType());
            }
            string result2 = GetHwVersion();
            if (result2 == hwid)
            {
                trace.TraceInformation("HWID writing successful: result: {0}", result2);
                return true;
            }

            trace.TraceError("HWID writing failed: result: {0} vs. requested: {1}", result2, hwid);
            return false;
        }

        /// <summary>
        /// Reads the basic product code; WriteBasicProductCode uses it to check its write.
        /// </summary>
        public string GetBasicProductCode()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            Console.WriteLine("GetBasicProductCode()");
            var message = new ReadBasicProductCodeMessage();
            Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20.JsonRpcResponse response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(message, this.myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was:" + e.GetType().ToString());
            }
            // A non-null Result is parsed into the product code; otherwise the error code and
            // message are traced and thrown.
            var getBasicProductCodeResponse = new ReadBasicProductCodeResponse(response);
            if (getBasicProductCodeResponse.Result != null)
            {
                return getBasicProductCodeResponse.ParseReadResult();
            }
            else
            {
                string jstr = getBasicProductCodeResponse.Error.ToString();
                JObject jo = JObject.Parse(jstr);
                string ss = "Json result null! Error code: " + jo.SelectToken("code") + ", message: " + jo.SelectToken("message");
                trace.TraceError(ss);
                throw new InvalidOperationException(ss);
            }
        }

        public bool WriteBasicProductCode(string basicprodcode)
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (!this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            Console.WriteLine("WriteBasicProdcode()");

            // Exactly 7 characters are required, checked before any message is sent.
            if (basicprodcode.Length != 7)
            {
                trace.TraceError("Basic Product Code string was not 7 characters long, it lenght was: " + basicprodcode.Length);
                trace.TraceError("Basic Product Code string was not 7 characters long, string was: " + basicprodcode);
                throw new InvalidDataException(this.ToString());
            }

            var msggg = new WriteBasicProductCodeMessage(basicprodcode);

            Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20.JsonRpcResponse resp123;
            try
            {
                resp123 = this.iChiMessaging.SendAndReceive(msggg, this.myTimeout);
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + e.GetType());
            }
            // Same error test as in WritePsn: only a reply with no Result and a non-null Error
            // throws here.
            if (resp123 != null && resp123.Result == null && resp123.Error != null)
            {
                string jstr = resp123.Error.ToString();
                JObject jo = JObject.Parse(jstr);
                string ss = "Json result null! Error code: " + jo.SelectToken("code") + ", message: " + jo.SelectToken("message");
                trace.TraceError(ss);
                throw new InvalidOperationException(ss);
            }

            // Verifies the write by reading the code back; true only on an exact match, otherwise
            // both values are traced and false is returned.
            string result = GetBasicProductCode();
            if (result == basicprodcode)
            {
                trace.TraceInformation("BasicProductCode writing successful: result: {0}", result);
                return true;
            }

            trace.TraceError("BasicProductCode writing failed: result: {0} vs. requested: {1}", result, basicprodcode);
            return false;
        }
    }
}

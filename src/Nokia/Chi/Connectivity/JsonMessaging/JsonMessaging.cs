namespace Nokia.Chi.Connectivity.JsonMessaging
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using Newtonsoft.Json;
    using Nokia.Chi.Connectivity.FuseAdaptation;
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Nokia.Connectivity.Messaging;
    using Nokia.Connectivity.Messaging.Messages;
    using Nokia.Marvin.Utilities;

    /// <summary>
    /// One instance is shared for each connection id and is reference counted through
    /// CreateInstance and Release. Sends that go through SendAndReceive or Send are serialized
    /// across processes by the per-connection mutex.
    /// </summary>
    public class JsonMessaging : IJsonMessaging
    {
        /// <summary>
        /// Keyed by connection id. Every access is guarded by JsonMessagingInstancesFlagLock.
        /// </summary>
        private static readonly Dictionary<string, JsonMessaging> JsonMessagingInstances;
        private static readonly object JsonMessagingInstancesFlagLock;
        private readonly JsonMessagingMutex jsonMessagingMutex;
        private IChiFuseConnection m_ChiFuseConnection;
        private bool resourcesReleased;
        private bool initialized;
        private string connectionId;
        private readonly IChiConnection chiConnection;

        /// <summary>
        /// Message id counter, used in JSONRPC messages
        /// </summary>
        static int messageIdCounter = 1;
        /// <summary>
        /// Both are set by Initialize, which must run before the first call.
        /// </summary>
        private MessageStream messageStream;
        private MarvinTraceSource trace;

        /// <summary>
        /// Receive timeout value. 
        /// </summary>
        private TimeSpan ReceiveTimeout = new TimeSpan(5000); 

        // Counts how many times this instance has been requested
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Static constructor. This is thread-safe by design.
        /// </summary>
        static JsonMessaging()
        {
            // A static constructor runs exactly once per AppDomain, so no lock is needed for this
            // setup.
            JsonMessagingInstancesFlagLock = new Object();
            JsonMessagingInstances = new Dictionary<string, JsonMessaging>();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="chiConnection">A reference to a chi connection.</param>
        protected JsonMessaging(IChiConnection chiConnection)
        {
            // The id is cached here because Release later looks the registry entry up by it.
            connectionId = chiConnection.GetConnectionId();
            this.chiConnection = chiConnection;
            jsonMessagingMutex = new JsonMessagingMutex(connectionId);
        }

        /// <summary>
        /// Opens the message stream on the connection's FUSE messaging and starts the trace.
        /// Shared holders may all call it; only the first call opens the stream.
        /// </summary>
        /// <exception cref="WrongConnectionTypeException">The connection is not a FUSE
        /// connection.</exception>
        public void Initialize()
        {
            if (this.resourcesReleased)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            if (this.initialized)
            {
                return;
            }

            this.trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            this.m_ChiFuseConnection = this.chiConnection as IChiFuseConnection;
            if (this.m_ChiFuseConnection == null)
            {
                throw new WrongConnectionTypeException(typeof(IChiFuseConnection).ToString());
            }

            this.messageStream = new MessageStream(this.m_ChiFuseConnection.GetDtlMessaging(), "ChiJson");
            // JSON replies are not ISI frames, so no object id filtering applies to them.
            this.messageStream.SetObjectIdFilterState(false);
            this.initialized = true;
        }

        /// <summary>
        /// Releases the resources. This method should be called when the object is not used anymore.
        /// </summary>
        public void Release()
        {
            // With the resources already freed, the finalizer has nothing left to do.
            this.Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does the true releasing of the resources.
        /// </summary>
        /// <param name="releasingResources">True, if releasing the resources. False, if this method is just removing the object from the instance list(s).</param>
        protected virtual void Release(bool releasingResources)
        {
            // Repeated calls after the final release do nothing.
            if (this.resourcesReleased == true)
            {
                // Nothing to do here anymore. The resources had been already
                // released.
                return;
            }

            // Remove this instance from the instanceList
            ReleaseInstance(this.connectionId);

            // ReleaseInstance has already decremented the count. Any value still above zero means
            // other holders share this instance, so its stream has to stay open.
            if (ReferenceCount > 0) // If this object instance is shared
            {
                return; // Nothing to do here anymore...
            }

            // The false path only unregisters the instance and leaves the stream to the finalizer.
            if (releasingResources && (this.messageStream != null))
            {
                this.messageStream.Dispose();
                this.messageStream = null;
            }

            this.resourcesReleased = true;

            // Empty all variables
            this.connectionId = String.Empty;
            // After this point any send fails, because trace is null.
            this.trace = null;
        }

        /// <summary>
        /// Remove one instance of specific connectionId.
        /// </summary>
        /// <param name="connectionId">Connection id.</param>
        private static void ReleaseInstance(string connectionId)
        {
            // Waits at most 5 seconds for the registry lock. A timeout raises an exception rather
            // than leaving the registry unchanged silently.
            if (!Monitor.TryEnter(JsonMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // An id that isn't registered, such as one from a second release, is ignored.
                if (JsonMessagingInstances.ContainsKey(connectionId))
                {
                    var ins = JsonMessagingInstances[connectionId];
                    ins.ReferenceCount--;
                    // The entry is removed once the last holder releases it. A later
                    // CreateInstance then builds a fresh instance.
                    if (ins.ReferenceCount <= 0)
                    {
                        JsonMessagingInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                // The lock is released on every path, including when an exception is thrown.
                Monitor.Exit(JsonMessagingInstancesFlagLock);
            }
        }

        /// <summary>
        /// Creates new instance and add it to list if it doesn't exist yet.
        /// </summary>
        /// <param name="chiConnection">Chi connection as IChiConnection.</param>
        /// <returns>Instance of JsonMessaging.</returns>
        public static IJsonMessaging CreateInstance(IChiConnection chiConnection)
        {
            // Rejected up front, because the id lookups below would fail without a connection.
            if (chiConnection == null)
            {
                throw new ArgumentNullException("chiConnection");
            }

            if (!Monitor.TryEnter(JsonMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                if (!JsonMessagingInstances.ContainsKey(chiConnection.GetConnectionId()))
                {
                    // A connection id is opened for the first time, so it gets its own instance.
                    JsonMessagingInstances[chiConnection.GetConnectionId()] = new JsonMessaging(chiConnection);
                }

                // Every call adds one reference, and each one needs its own Release.
                JsonMessagingInstances[chiConnection.GetConnectionId()].ReferenceCount++;

                return JsonMessagingInstances[chiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(JsonMessagingInstancesFlagLock);
            }
        }

        /// <summary>
        /// Waits for message response max number of milliseconds defined in parameter.
        /// </summary>
        /// <param name="timeSpan">Timeout</param>
        /// <returns>Response from device.</returns>
        public JsonRpcResponse Wait(TimeSpan timeSpan)
        {

            // Wait takes no mutex, so a caller must make sure no other send is in progress on this
            // connection.
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            this.messageStream.ReceiveTimeout = timeSpan;

            Message m = this.messageStream.Receive();

            // Bytes that arrive after this message are thrown away, so only one reply is taken per
            // call.
            this.messageStream.ClearReceiveBuffer(); // Clear receive buffer after receive.

            // A reply that is empty or has a negative length is treated as invalid.
            if (m.ContentsLength <= 0)
            {
                this.trace.TraceError("Invalid response from device, incorrect message length");
                throw new InvalidDataException("Invalid response from device, incorrect message length.");
            }

            byte[] bytecontent = m.Contents;

            string jsonContent = Nokia.Chi.HelperFunctions.ByteArrayToString(bytecontent);
            
            var logMsg = "Chi: Json Message received: " + jsonContent;
            this.trace.TraceInformation(logMsg);
            
            // Parse json into a response object
            JsonRpcResponse responseJson = JsonConvert.DeserializeObject<JsonRpcResponse>(jsonContent);

            if (responseJson == null)
            {
                this.trace.TraceError("Invalid response from device, response contains no data.");
                throw new InvalidDataException("Invalid response from device, response contains no data.");
            }
            else if (responseJson.Result == null)
            {
                if (responseJson.Error == null)
                {
                    this.trace.TraceError("Invalid response from device, no error message received from phone.");
                    throw new InvalidDataException("Invalid response from device, no error message received from phone.");
                }

                // The error object is split on ',' and then on ':'. It must read as code first and
                // message second. A message that contains a comma or colon gets cut short, and a
                // shorter error makes the indexing throw.
                var errorStr = responseJson.Error.ToString();
                var errorParts = errorStr.Split(new char[] { ',' });
                var codeParts = errorParts[0].Split(new char[] { ':' });
                var errorParts2 = errorParts[1].Split(new char[] { ':' });

                var code = codeParts[1].Trim();

                // Only the closing brace is trimmed off, so any quotes around the message stay in.
                var message = errorParts2[1].Trim(new char[] { '}' });

                this.trace.TraceError("Invalid response from device: " + message + ". Error code: " + code);
                throw new InvalidDataException("Invalid response from device: " + message + ". Error code: " + code);
            }

            return responseJson;
        }



        /// <summary>
        /// Sends a Json as a JsonRpcRequest command to the device in a synchronic manner. 
        /// Method waits to the response and will return the value.
        /// </summary>
        /// <param name="req">Command to be sent.</param>
        /// <param name="timeSpan">Timeout.</param>
        /// <returns>Response from device.</returns>
        public JsonRpcResponse SendAndReceive(JsonRpcRequest req, TimeSpan timeSpan)
        {
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // Wait for a mutex
            if (!this.jsonMessagingMutex.WaitOne(5000))
            {
                // Timeout
                this.trace.TraceError("Transaction already ongoing.");
                // The mutex is held by another process or thread on this connection and wasn't
                // released within 5 seconds.
                throw new Exception("Transaction already ongoing.");
            }

            JsonRpcResponse responseJson;

            try
            {
                // Message id setup
                req.Id = messageIdCounter;
                // The counter is static and shared by every connection, and it isn't incremented
                // atomically. Ids rise within a process but aren't unique per connection.
                messageIdCounter++;

                var jsonMessage = JsonConvert.SerializeObject(req);

                // Runs while the mutex is held, so each request gets its reply before another
                // transaction begins.
                string resultstr = this.SendSynchronous(jsonMessage, timeSpan);

                var logMsg = "Chi: Json Message received: " + resultstr;
                this.trace.TraceInformation(logMsg);

                // An empty reply comes back as null and is rejected below.
                responseJson = JsonConvert.DeserializeObject<JsonRpcResponse>(resultstr);

                if (responseJson == null)
                {
                    this.trace.TraceError("Invalid response from device, response contains no data.");
                    throw new InvalidDataException("Invalid response from device, response contains no data.");
                }
                else if (responseJson.Result == null && responseJson.Error == null)
                {
                    // The problem is only logged. The response is still returned, with no Result
                    // and no Error.
                    this.trace.TraceError("Invalid response from device, no error message received from phone.");
                }
            }
            finally
            {
                // Released on every path so that other processes aren't blocked after a failure.
                this.jsonMessagingMutex.ReleaseMutex();
            }

            // A device error is passed to the caller inside Error instead of being thrown, unlike
            // in Wait.
            return responseJson;
        }

        /// <summary>
        /// Send message.
        /// </summary>
        /// <param name="req">Json request as cson object.</param>
        /// <param name="timeSpan">Timeout value of send operation.</param>
        /// <param name="encoding">Encoding type of written message.</param>
        /// <returns>Received message as string.</returns>
        private string SendMessage(JsonRpcRequest req, TimeSpan timeSpan, out ASCIIEncoding encoding)
        {
            // The caller must hold the mutex. This method only runs the exchange.
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // Clear the receive buffer
            messageStream.ClearReceiveBuffer();

            // Message id setup
            req.Id = messageIdCounter;
            // The same shared static counter as in SendAndReceive.
            messageIdCounter++;

            var jsonMessage = JsonConvert.SerializeObject(req);
            var debugMsg = "Json message to send: " + jsonMessage;
            this.trace.TraceInformation(debugMsg);

            // ASCII encoding turns each non-ASCII character into '?'.
            encoding = new ASCIIEncoding();

            // Convert string into byte[]
            byte[] b = encoding.GetBytes(jsonMessage);
            RawMessage request = new RawMessage(b, false);
            // One timeout applies to both directions.
            messageStream.SendTimeout = timeSpan;
            messageStream.ReceiveTimeout = timeSpan;

            // Send data
            var answer = this.messageStream.MsgIO(request);
            var content = answer.Contents;
            var contentStr = Nokia.Chi.HelperFunctions.ByteArrayToString(content);
            debugMsg = "Json message received: " + contentStr;
            this.trace.TraceInformation(debugMsg);

            return contentStr;
        }
 

        /// <summary>
        /// Sends a Json as a JsonRpcRequest command to the device 
        /// with defined timeout value without returning the response.
        /// </summary>
        /// <param name="req">Command to be sent.</param>
        /// <param name="timeSpan">Timeout.</param>
        public void Send(JsonRpcRequest req, TimeSpan timeSpan)
        {

            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // Wait for a mutex
            if (!this.jsonMessagingMutex.WaitOne(5000))
            {
                // Timeout
                this.trace.TraceError("Transaction already ongoing.");
                throw new Exception("Transaction already ongoing.");
            }

            try
            {
                ASCIIEncoding encoding;
                var sentmessage = SendMessage(req, timeSpan, out encoding);
                // The string logged here is the reply that came back, not the request that was
                // sent.
                var debugMsg = "Json message to send: " + sentmessage;
                this.trace.TraceInformation(debugMsg);
            }
            finally
            {
                this.jsonMessagingMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sends a command to the device in a synchronic manner.
        /// Method waits to the response and will return the value.
        /// </summary>
        /// <param name="strdata">Command to be sent.</param>
        /// <param name="timeSpan">Timeout.</param>
        /// <returns>Response from device.</returns>
        public string SendSynchronous(string strdata, TimeSpan timeSpan)
        {
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // Clear the receive buffer
            messageStream.ClearReceiveBuffer();

            // Takes no mutex. Callers that use it directly aren't serialized against other
            // processes.
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] b = encoding.GetBytes(strdata);
            RawMessage request = new RawMessage(b, false);
            string answerStr = null;

            try
            {
                this.messageStream.SendTimeout = timeSpan;
                // Setting the timeouts here changes the shared stream for every later call.
                this.messageStream.ReceiveTimeout = timeSpan;

                var answer = this.messageStream.MsgIO(request);
                var content = answer.Contents;
                answerStr = Nokia.Chi.HelperFunctions.ByteArrayToString(content);
            }
            catch (MessagingException exc)
            {
                this.trace.TraceError("Send failed: " + exc.Message);
                // The exception is rethrown as a plain Exception with only the message, so the
                // original type and stack are lost.
                throw new Exception("Send failed: " + exc.Message);
            }

            return answerStr;
        }

        /// <summary>
        /// Sends a command to the device in a synchronic manner.
        /// Method waits to the response and will return the value.
        /// </summary>
        /// <param name="strdata">Command to be sent.</param>
        /// <returns>Response from device.</returns>
        public string SendSynchronous(string strdata)
        {
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] b = encoding.GetBytes(strdata);
            RawMessage request = new RawMessage(b, false);
            string answerStr = null;

            try
            {
                // Uses whatever timeouts the last caller set on the stream, and does not clear the
                // receive buffer first.
                var answer = this.messageStream.MsgIO(request);
                var content = answer.Contents;
                answerStr = Nokia.Chi.HelperFunctions.ByteArrayToString(content);
            }
            catch (MessagingException exc)
            {
                this.trace.TraceError("Send failed: " + exc.Message);
                throw new Exception("Send failed: " + exc.Message);
            }

            return answerStr;
        }
    }
}

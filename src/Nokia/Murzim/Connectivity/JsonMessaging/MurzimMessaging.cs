/*
 * Sends JSON-RPC requests and raw messages over a fuse connection's message stream and matches
 * each reply to its request by id. As with the file writer, one instance per connection id is
 * shared through a static registry, counted by references and guarded by a lock. Every public
 * method first checks InvokeRequired and, if it is set, re-invokes itself through Invoke with the
 * same arguments. Each send or transaction holds a named system-wide mutex for its connection id,
 * so senders in other processes using the same id take turns. Initialize must run before sending,
 * because it creates the stream that SendMessage, Send and SendAndReceive use, and the final
 * Release disposes it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using Nokia.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Murzim.Connectivity.FuseAdaptation;
using Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20;
using Nokia.Murzim.Diagnostics;
using Newtonsoft.Json;

namespace Nokia.Murzim.Connectivity.JsonMessaging
{

    /// <summary>
    /// Provides implementation for interface IMurzimMessaging.
    /// </summary>
    public class MurzimMessaging : SynchronizeInvoke, IMurzimMessaging
    {
        /// <summary>
        /// General empty action delegate.
        /// </summary>
        public delegate void Action();

        /// <summary>
        /// Private delegate types whose signatures match the overloads, so Invoke can call them;
        /// SendAndReceiveDelegate returns object, and the result is cast back to JsonRpcResponse.
        /// </summary>
        private delegate object SendAndReceiveDelegate(JsonRpcRequest    o1, TimeSpan o2);
        private delegate void   SendDelegate(JsonRpcRequest              o1, TimeSpan o2);
        private delegate void   SendDelegate2(RawMessage                 o1, TimeSpan o2);

        /// <summary>
        /// One MurzimMessaging per connection id, shared by every CreateInstance caller, including
        /// file writers, until its count reaches zero.
        /// </summary>
        private static readonly Dictionary<string, MurzimMessaging> MurzimMessagingInstances;

        /// <summary>
        /// Lock for the registry and the reference counts, taken with a 5-second TryEnter.
        /// </summary>
        private static readonly object MurzimMessagingInstancesFlagLock;

        // To generate unique message ids
        private static int messageIdCounter = 1;

        /// <summary>
        /// Named mutex built from the connection id, so every process using the same id waits on
        /// the same kernel object; an abandoned mutex counts as acquired.
        /// </summary>
        private readonly MurzimMessagingMutex murzimMessagingMutex;

        private readonly IMurzimConnection murzimConnection;


        /// <summary>
        /// Outstanding CreateInstance calls for this connection, changed only while the registry
        /// lock is held.
        /// </summary>
        private int ReferenceCount { get; set; }


        private bool resourcesReleased;


        private bool initialized;

        private string connectionId;

        private IMurzimFuseConnection murzimFuseConnection;

        /// <summary>
        /// Null until Initialize, then disposed and set back to null by the final release.
        /// </summary>
        private MessageStream messageStream;


        static MurzimMessaging()
        {
            MurzimMessagingInstancesFlagLock = new object();

            MurzimMessagingInstances = new Dictionary<string, MurzimMessaging>();
        }

        #region Construction and initialization

        /// <summary>
        /// Creates the object's instance.
        /// </summary>
        /// <param name="murzimConnection">The connection used.</param>
        protected MurzimMessaging(IMurzimConnection murzimConnection)
        {
            // No null check here; CreateInstance rejects a null connection before it constructs an
            // instance.
            connectionId                  = murzimConnection.GetConnectionId();
            this.murzimConnection      = murzimConnection;
            // Created at construction, so two processes with the same connection id share one
            // mutex even before either has initialized.
            murzimMessagingMutex = new MurzimMessagingMutex(connectionId);
        }


        /// <summary>
        /// Gives an instance of the object.
        /// </summary>
        /// <param name="murzimConnection">The connection to use.</param>
        /// <returns>The object.</returns>
        public static IMurzimMessaging CreateInstance(IMurzimConnection murzimConnection)
        {
            // Rejects null before the lock, because GetConnectionId is called on the connection
            // inside it.
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            // Grab lock of 5 seconds to ensure exlusive access to resources
            if (!Monitor.TryEnter(MurzimMessagingInstancesFlagLock, 5000))
            {
                // If the lock cannot be taken within 5000 ms, the caller gets
                // SimultaneousResourceHandlingException and no reference is added.
                Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": " + "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // First caller for an id constructs the instance; later callers receive the same
                // one with the count raised, so three calls for id "A" share one object with a
                // count of 3.
                if (!MurzimMessagingInstances.ContainsKey(murzimConnection.GetConnectionId()))
                {
                    MurzimMessagingInstances[murzimConnection.GetConnectionId()] = new MurzimMessaging(murzimConnection);
                }

                MurzimMessagingInstances[murzimConnection.GetConnectionId()].ReferenceCount += 1;

                return MurzimMessagingInstances[murzimConnection.GetConnectionId()];
            }
            finally
            {
                // Release lock
                Monitor.Exit(MurzimMessagingInstancesFlagLock);
            }
        }


        /// <summary>
        /// Initializes the object.
        /// </summary>
        public void Initialize()
        {
            // When InvokeRequired is set, Initialize runs again through Invoke, and this call
            // returns without doing the work itself.
            if (InvokeRequired)
            {
                Invoke(new Action(Initialize), new object[0]);
                return;
            }

            if (resourcesReleased)
            {
                throw new ObjectDisposedException(ToString());
            }

            // Calls after a successful Initialize return here, so each instance creates only one
            // MessageStream.
            if (initialized)
            {
                return;
            }

            // Only fuse connections are accepted, because the stream is built over their DTL
            // messaging.
            murzimFuseConnection = murzimConnection as IMurzimFuseConnection;
            if (murzimFuseConnection == null)
            {
                throw new WrongConnectionTypeException(typeof (IMurzimFuseConnection).ToString());
            }

            messageStream = new MessageStream(murzimFuseConnection.GetDtlMessaging(), "Murzim");
            messageStream.SetObjectIdFilterState(false);

            // Set last, so a throw above leaves the instance uninitialized.
            initialized = true;
        }

        #endregion


        /// <summary>
        /// Send a request and receive a response.
        /// </summary>
        /// <param name="req">Request JsonRpc</param>
        /// <param name="timeSpan">time-out to wait response</param>
        /// <returns>Response JsonRpc</returns>
        public JsonRpcResponse SendAndReceive(JsonRpcRequest req, TimeSpan timeSpan)
        {
            // When InvokeRequired is set, the whole transaction runs through Invoke and its return
            // value is cast back.
            if (InvokeRequired)
            {
                var d = new SendAndReceiveDelegate(SendAndReceive);
                return (JsonRpcResponse) Invoke(d, new object[] {req, timeSpan});
            }

            // Grab mutex
            if (!murzimMessagingMutex.WaitOne(5000))
            {
                Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": Another transaction already ongoing, simultaneous message sending prohibited.");

                throw new TransactionOngoingException("Transaction already ongoing.");
            }

            try{

                ASCIIEncoding encoding;
                //Log the message that is going to be sended to div
                String messageContents = SendMessage(req, timeSpan, out encoding);
                String msgToDiv = "Murzim: Message to send: " + messageContents;
                Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": " + msgToDiv);

                JsonRpcResponse response;

                // Keeps receiving until a reply carries this request's id, so a reply meant for
                // another sender is logged and dropped; if req was stamped 7 and a reply with id 6
                // arrives first, the loop receives again.
                do
                {
                    //wait for response
                    var   receivedMessage = messageStream.Receive();

                    // A reply with no contents ends the transaction with InvalidResponseException
                    // instead of trying to parse it.
                    if (receivedMessage.ContentsLength <= 0)
                    {
                        Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": Invalid message from device, response length: " + receivedMessage.ContentsLength);
                        throw new InvalidResponseException("Invalid response from device, incorrect message length.");
                    }

                    byte[] messageReceived = receivedMessage.Contents;
                    // Decoded with the same ASCII encoder that encoded the request.
                    String receivedMessageContents = encoding.GetString(messageReceived);
                    //Log the response message that is received from div
                    var   msgFromDiv = "Murzim: Message received: " + receivedMessageContents;
                    Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": " + msgFromDiv);

                    response = JsonConvert.DeserializeObject<JsonRpcResponse>(receivedMessageContents);
                    // Json.NET gives null for input such as the literal null, and that is treated
                    // as an invalid reply.
                    if (response == null)
                    {
                        Tracer<MurzimMessaging>.WriteError(MethodBase.GetCurrentMethod().Name + ": Invalid response from device, response object is null.");
                        throw new InvalidResponseException("Invalid response from device, response contains no data.");
                    }
                } while (req.Id.ToString() != response.Id.ToString()); // retry if response was meant for another request sent by another process

                // Check error if response is not successful
                if (response.Error != null)
                {
                    var str = response.Error.ToString();
                    // Splits the error's text on commas and colons, expecting the code first and
                    // the message second. For {"code": -32601, "message": "Not found"}, the two
                    // pieces yield err "-32601" and errorMessage " "Not found"", with the leading
                    // space and quotes kept because only '}' is trimmed. A message that contains a
                    // comma or colon is cut at that character.
                    String[] str1 = str.Split(new char[] { ',' });
                    String[] temp1 = str1[0].Split(new char[] { ':' });
                    String[] temp2 = str1[1].Split(new char[] { ':' });
                    String err = temp1[1].Trim();
                    String errorMessage = temp2[1].Trim('}');
                    Tracer<MurzimMessaging>.WriteError(MethodBase.GetCurrentMethod().Name + ": "+"Invalid response from device: " + JsonConvert.SerializeObject(response) +" "+errorMessage +" "+ err );
                    // The finally block below still releases the mutex when this throws.
                    throw new InvalidResponseParametersException("Invalid response from device: " + errorMessage+ "error code: "+ err);
                }

                // Only a reply with a matching id and no error object is returned.
                return response;

            }finally{
                // Release mutex
                murzimMessagingMutex.ReleaseMutex();
            }
        }


        /// <summary>
        /// Send json rpc request.
        /// </summary>
        /// <param name="req">request to send</param>
        /// <param name="timeSpan">response wait timeout</param>
        public void Send(JsonRpcRequest req, TimeSpan timeSpan)
        {
            // Same dispatch as SendAndReceive, but no reply is read; timeSpan only sets the
            // stream's send and receive timeouts.
            if (InvokeRequired)
            {
                var d = new SendDelegate(Send);
                Invoke(d, new object[] {req, timeSpan});
                return;
            }

            // Grab mutex
            if (!murzimMessagingMutex.WaitOne(5000))
            {
                Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": Another transaction already ongoing, simultaneous message sending prohibited.");

                throw new TransactionOngoingException("Transaction already ongoing.");
            }

            try
            {
                Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": ");
                
                ASCIIEncoding encoding;
                //Log the message that is going to be sended to div
                var messageContents = SendMessage(req, timeSpan, out encoding);
                var jsonMessage     = "Murzim: Mode change message to send: " + messageContents;
                Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": " + jsonMessage);
            }
            finally
            {
                // Release mutex
                murzimMessagingMutex.ReleaseMutex();
            }
        }


        /// <summary>
        /// Send RawMessage.
        /// </summary>
        /// <param name="request">raw message to send</param>
        /// <param name="timeSpan">response wait timeout</param>
        public void Send(RawMessage request, TimeSpan timeSpan)
        {
            // Raw messages bypass SendMessage, so no Id is stamped and the bytes go out unchanged.
            if (InvokeRequired)
            {
                var d = new SendDelegate2(Send);
                Invoke(d, new object[] { request, timeSpan });
                return;
            }

            // Grab mutex
            if (!murzimMessagingMutex.WaitOne(5000))
            {
                Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": Another transaction already ongoing, simultaneous message sending prohibited.");

                throw new TransactionOngoingException("Transaction already ongoing.");
            }

            try{

                // Logs the bytes decoded as ASCII; non-ASCII bytes appear as '?' in the log, but
                // the bytes sent are unchanged.
                Tracer<MurzimMessaging>.WriteInformation("Murzim: RawMessage to to send: " + System.Text.Encoding.ASCII.GetString(request.Contents));

                // Clears stale received data before sending, matching what SendMessage does for
                // JSON requests.
                messageStream.ClearReceiveBuffer();

                messageStream.SendTimeout    = timeSpan;
                messageStream.ReceiveTimeout = timeSpan;
                messageStream.Send(request);

            }finally{
                // Release mutex
                murzimMessagingMutex.ReleaseMutex();
            }
            
        }


        #region Disposal

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Release()
        {
            // When InvokeRequired is set, the release runs through Invoke and its reference
            // handling happens there.
            if (InvokeRequired)
            {
                Invoke(new Action(Release), new object[0]);
                return;
            }

            Release(true);
            // Take this object off the finalization queue to prevent finalization code
            // from executing a second time
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Releases the resources.
        /// </summary>
        /// <param name="releasingResources">Releasing right away or in finalizer.</param>
        protected virtual void Release(bool releasingResources)
        {
            // Returns at once after the final release, so extra calls do not lower the count
            // again.
            if (resourcesReleased)
            {
                return;
            }

            // Lowers the registered count first; if other holders remain, the next check returns
            // without disposing the stream they still use.
            ReleaseInstance(connectionId);

            if (ReferenceCount > 0)
            {
                return;
            }

            // Only when releasingResources is true is the stream disposed.
            if (releasingResources)
            {
                // Release managed resources
                if (messageStream != null)
                {
                    messageStream.Dispose();
                    messageStream = null;
                }
            }

            // After this, Initialize throws ObjectDisposedException, and the cleared connectionId
            // no longer matches any registry entry.
            resourcesReleased = true;
            connectionId             = string.Empty;
        }

        /// <summary>
        /// Decrements the registered instance for the id while holding the lock and removes the
        /// entry at zero or below; an unknown id changes nothing.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            // Grab lock of 5 seconds to ensure exlusive access to resources
            if (!Monitor.TryEnter(MurzimMessagingInstancesFlagLock, 5000))
            {
                // If the lock is not taken within 5000 ms, the count is left as it was and Release
                // throws.
                Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": " + "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                if (MurzimMessagingInstances.ContainsKey(connectionId))
                {
                    var instance = MurzimMessagingInstances[connectionId];

                    instance.ReferenceCount -= 1;
                    if (instance.ReferenceCount <= 0)
                    {
                        MurzimMessagingInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                // Release lock
                Monitor.Exit(MurzimMessagingInstancesFlagLock);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Prepare message to transmit.
        /// </summary>
        /// <param name="req">JsonRpc request</param>
        /// <param name="timeSpan">Response wait timeout</param>
        /// <param name="encoding">out parameter, Used encoder.</param>
        private string SendMessage(JsonRpcRequest req, TimeSpan timeSpan, out ASCIIEncoding encoding)
        {
            // Must run with the mutex held, because the receive buffer, the counter and the stream
            // timeouts are all shared.
            Tracer<MurzimMessaging>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": ");

            // Clears old data so that replies received before this request cannot satisfy the id
            // match in SendAndReceive.
            messageStream.ClearReceiveBuffer();

            // The counter is static, so ids are unique across all instances in this process; the
            // first request gets 1, the next 2, and so on, overwriting any Id the caller set.
            req.Id = messageIdCounter;
            messageIdCounter ++;

            //Convert JsonRpcRequest to string
            string jsonString = JsonConvert.SerializeObject(req);
            // ASCII encoding turns any non-ASCII character in the JSON into '?', both in what is
            // sent and when replies are decoded.
            encoding = new ASCIIEncoding();

            //Send request
            byte[]   messageToSend = encoding.GetBytes(jsonString);
            Message msg            = new RawMessage(messageToSend,false);
            // Sets both timeouts from the caller's timeSpan, so the later Receive calls in
            // SendAndReceive use the same limit.
            messageStream.SendTimeout    = timeSpan;
            messageStream.ReceiveTimeout = timeSpan;
            messageStream.Send(msg);

            // Returns the serialized text, which includes the stamped Id, for the callers to log.
            return jsonString;
        }

        #endregion
    }
}

/*
 * Reads and writes a connected device's identity values (product codes, serial number, hardware
 * and software version strings) and queries a test server version, by building IsiMessage
 * requests, sending them through one messaging object and parsing the byte responses. Instances
 * are shared per connection id: a static dictionary guarded by one lock hands out the same object
 * to every CreateInstance caller and counts them, and each Release lowers the count, so messaging
 * is torn down only when the last holder lets go. Callers must call Initialize before any device
 * method, because Initialize creates and initializes the messaging object that all requests use.
 * After the final release, Initialize throws and the device methods throw as well. Each device
 * method follows the same path: check state, build a fresh request, send it with the configured
 * timeout, turn any messaging failure into TimeoutException, handle the HelperFunctions
 * common-message cases, then read the status byte and payload.
 */
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.PhoneInfo;
using Nokia.RD.MessageAPI.SosTest;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Nokia.Chi.Product.Information
{
    /// <summary>
    /// ChiInformation class implements IChiInformation interface to read and write
    /// the product information of the connected device.
    /// </summary>
    public class ChiInformation : IChiInformation, IInitializable, IReleasable 
    {
        #region class variables
        /// <summary>
        /// One shared instance per connection id; CreateInstance adds entries and ReleaseInstance
        /// removes them once their reference count reaches zero.
        /// </summary>
        private static readonly Dictionary<string, ChiInformation> ChiInformationInstances;

        /// <summary>
        /// Guards ChiInformationInstances and every ReferenceCount change, so lookup, creation and
        /// counting happen as one step.
        /// </summary>
        private static readonly object ChiInformationInstancesFlagLock;

        /// <summary>
        /// The connection handed to the constructor, never null because the constructor throws
        /// first; InitializeMessaging passes it, through the ChiConnection property, to
        /// ChiMessaging.CreateInstance when no messaging object is supplied.
        /// </summary>
        private readonly IChiConnection ChiConn;

        /// <summary>
        /// Messaging object that every device request goes through. It stays null until
        /// InitializeMessaging succeeds, goes back to null if its Initialize throws, and is
        /// released and cleared when the last holder releases, which is why each request method
        /// checks IsInitialized before touching it.
        /// </summary>
        private IChiMessaging iChiMessaging;

        /// <summary>
        /// Set only by Release(bool) once the last reference is gone; no code in this class sets it
        /// back, so a released instance stays unusable and a later CreateInstance for the same id
        /// builds a new one.
        /// </summary>
        private bool released;

        /// <summary>
        /// Set by Initialize after messaging is ready and cleared on final release. Because request
        /// methods test this flag before released, a fully released instance makes them throw
        /// InvalidOperationException rather than ObjectDisposedException.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Dictionary key captured at construction; ReleaseInstance uses it to find and decrement
        /// this instance's entry, and it is emptied only after that entry has been removed.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// Per-instance trace source; every public method logs its own name through it before any
        /// state check, so calls show up in the trace even when they then throw.
        /// </summary>
        private MarvinTraceSource trace;
        #endregion class variables

        #region class properties
        /// <summary>
        /// Gets the Chi connection 
        /// </summary>
        public IChiConnection ChiConnection
        {
            get
            {
                // Returns the reference stored at construction; InitializeMessaging reads the
                // connection through this property.
                return ChiConn;
            }
        }
        #endregion class properties

        #region infrastructure

        /// <summary>
        /// Runs once before the first use of the type, so both static readonly fields exist before
        /// any CreateInstance or ReleaseInstance call can lock on or read them.
        /// </summary>
        static ChiInformation()
        {
            ChiInformationInstancesFlagLock = new object();
            ChiInformationInstances = new Dictionary<string, ChiInformation>();
        }
        /// <summary>
        /// Timeout held in TimeSpan ticks (100 ns each), so 50000000 ticks is 5 seconds;
        /// ConfigureTimeout converts to and from milliseconds.
        /// </summary>
        private long myTimeout = 50000000;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiInformation"/> class.
        /// </summary>
        /// <param name="ChiConnection">The ChiConnection.</param>
        protected ChiInformation(IChiConnection ChiConnection)
        {
            // Checked here as well as in CreateInstance because a derived class can call this
            // protected constructor directly, and GetConnectionId below must not run on null.
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }
            // Inside a constructor the current method is the constructor itself, so its Name is
            // ".ctor" in the first log line and its DeclaringType supplies the namespace used to
            // name the trace source.
            MethodBase methodBase = MethodInfo.GetCurrentMethod();
            // Read once and kept, while CreateInstance asks the connection again for each
            // dictionary access; both reads must give the same id for ReleaseInstance to find the
            // entry created for this instance.
            this.connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;
            // Named from the namespace, so instances for different connections all log under one
            // source name and are told apart only by their messages.
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            trace.TraceInformation("{0} being initialized.", methodBase.Name);
            // Runs on every construction, which through CreateInstance means once per new
            // dictionary entry, not once per caller.
            trace.TraceInformation("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>
        /// Number of CreateInstance callers still holding this instance; changed only while
        /// ChiInformationInstancesFlagLock is held.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Uses factory pattern to create ChiInformation instance.
        /// </summary>
        /// <param name="ChiConnection">The ChiConnection.</param>
        /// <returns>ChiInformation instance</returns>
        public static IChiInformation CreateInstance(IChiConnection ChiConnection)
        {
            // Rejected before the lock is taken, so a null argument never waits up to 5 seconds or
            // counts as a simultaneous call.
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Waits at most 5 seconds for the lock, then fails with
            // SimultaneousResourceHandlingException instead of blocking forever.
            if (!Monitor.TryEnter(ChiInformationInstancesFlagLock, 5000))
            {
                // Thrown before the try block, so the finally that calls Monitor.Exit is never
                // reached for a lock this thread does not hold.
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // The id is read from the connection on each access, so the key used here must
                // match what the constructor stored in connectionId for ReleaseInstance to find
                // the entry again.
                if (!ChiInformationInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    // Built while the lock is held, so two callers with the same id cannot both
                    // create an instance; if the constructor throws, nothing is stored and no
                    // count changes.
                    ChiInformationInstances[ChiConnection.GetConnectionId()] = new ChiInformation(ChiConnection);
                }

                // Counted for both new and existing instances, so the first caller starts at 1.
                ChiInformationInstances[ChiConnection.GetConnectionId()].ReferenceCount++;
                // Every caller with the same id gets the same object: two CreateInstance calls for
                // one connection return one instance with ReferenceCount 2, and that instance is
                // torn down only after Release has been called on it twice.
                return ChiInformationInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                // Exit runs in finally so a throwing constructor does not leave the lock held.
                Monitor.Exit(ChiInformationInstancesFlagLock);
            }
           
        }

        #endregion infrastructure

        #region initialize

        /// <summary>
        /// Initializes the messaging.
        /// </summary>
        /// <param name="chiMessaging">The chi messaging.</param>
        internal virtual void InitializeMessaging(IChiMessaging chiMessaging)
        {
            // Logs on each call, including calls that change nothing because messaging is already
            // set.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            // When messaging is already set the argument is ignored and nothing runs, so a second
            // call neither replaces nor re-initializes the existing object.
            if (iChiMessaging == null)
            {
                // A supplied object is used as given; a null argument, which is what Initialize
                // passes, makes the class create its own from the stored connection.
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    iChiMessaging = ChiMessaging.CreateInstance(ChiConnection);
                }
                // Initialize is called only on a newly assigned messaging object, never twice on
                // the same one.
                try
                {
                    iChiMessaging.Initialize();
                }
                catch
                {
                    // Clearing the field on failure lets a later Initialize start over, since the
                    // null test above would otherwise skip creation; the exception is rethrown
                    // unchanged, so Initialize never reaches the line that sets initialized.
                    iChiMessaging = null;
                    throw;
                }
            }
        }

        #endregion initialize

        #region interface

        /// <summary>
        /// Order matters: the released check, then the repeat-call shortcut, then messaging setup,
        /// and the flag last, so initialized becomes true only once messaging setup has returned
        /// without throwing.
        /// </summary>
        public void Initialize()
        {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            // The released check comes first so a released instance cannot be brought back by
            // Initialize.
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            // Repeat calls return without work, so every sharer of the instance may call
            // Initialize.
            if (initialized)
            {
                return;
            }

            // Passing null makes InitializeMessaging create messaging from the connection this
            // instance was built with.
            InitializeMessaging(null);

            // Reached only if InitializeMessaging did not throw; after a failure the flag stays
            // false and the next Initialize tries again.
            initialized = true;
        }

        /// <summary>
        /// Determines whether is released.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if is released; otherwise, <c>false</c>.
        /// </returns>
        internal virtual bool IsReleased()
        {
            // Release(bool) and every request method read the state through this and IsInitialized
            // rather than the fields, so a derived class that overrides them changes all of those
            // checks.
            return released;
        }

        /// <summary>
        /// Determines whether is initialized.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if is initialized; otherwise, <c>false</c>.
        /// </returns>
        internal virtual bool IsInitialized()
        {
            return initialized;
        }

        #endregion interface

        #region uninitialize

        /// <summary>
        /// Releases the specified releasing.
        /// </summary>
        /// <param name="releasing">If set to <c>true</c>, perform releasing of memory.</param>
        protected virtual void Release(bool releasing)
        {
            // Logs the call even when it then returns early.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            // After the final release this returns at once, so extra Release calls on a torn-down
            // instance leave the shared count and dictionary untouched.
            if (IsReleased())
            {
                return;
            }

            // The count is decremented before it is tested below, so the last holder sees zero and
            // goes on to clear state.
            ReleaseInstance(connectionId);
            // Other holders remain; leave trace, flags and connectionId untouched for them.
            if (ReferenceCount > 0)
            {
                return;
            }

            // Messaging is released only by the last holder; earlier holders return above, so
            // their Release calls leave it running for the others.
            if (iChiMessaging != null)
            {
                // Called on whichever messaging object InitializeMessaging stored, whether
                // supplied or created here.
                iChiMessaging.Release();
                // Cleared right after release so the field never points at a released messaging
                // object.
                iChiMessaging = null;
            }

            // Set after messaging has been released; if iChiMessaging.Release throws, these flags
            // keep their old values although the dictionary entry has already been removed by
            // ReleaseInstance above.
            released = true;
            initialized = false;
            // Cleared once the instance has left the dictionary.
            connectionId = string.Empty;
        }

        /// <summary>
        /// Releases the ChiInformation instance.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        private static void ReleaseInstance(string connectionId)
        {
            // Same 5 second lock rule as CreateInstance, so creation and release of one connection
            // never interleave.
            if (!Monitor.TryEnter(ChiInformationInstancesFlagLock, 5000))
            {
                // Same placement as in CreateInstance: thrown outside the try, so Monitor.Exit
                // only runs for a lock actually taken; when it throws, Release(bool) stops before
                // changing any state.
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            // Lookup, decrement and removal all run under the lock, so they cannot interleave with
            // a CreateInstance increment for the same id.
            try
            {
                // An unknown id (for example an already removed one) is ignored.
                if (ChiInformationInstances.ContainsKey(connectionId))
                {
                    // The entry found by id is the instance that stored this id, so the decrement
                    // below is the value Release(bool) reads right after this returns.
                    ChiInformation current = ChiInformationInstances[connectionId];
                    current.ReferenceCount--;
                    // Less-or-equal also removes an entry whose count has gone below zero.
                    if (current.ReferenceCount <= 0)
                    {
                        // Removing the entry means the next CreateInstance for this id builds a
                        // fresh instance instead of handing out this one.
                        ChiInformationInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                // Released in finally so an exception inside the block cannot leave the lock held
                // for later CreateInstance or ReleaseInstance calls.
                Monitor.Exit(ChiInformationInstancesFlagLock);
            }
        }

        /// <summary>
        /// Releases this instance.
        /// </summary>
        public void Release()
        {
            // Public release entry; each holder obtained from CreateInstance calls it once to give
            // up its reference.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            // Passes true; all counting and teardown logic lives in Release(bool).
            this.Release(true);
            // Finalization is suppressed after releasing, whether or not this call was the last
            // reference.
            GC.SuppressFinalize(this);
        }

        #endregion uninitialize

        #region interface

        /// <summary>
        /// Timeout parameter in ms
        /// </summary>
        public long ConfigureTimeout
        {
            // Converts the stored ticks back to milliseconds on every read.
            get
            {
                trace.TraceInformation("{0} get called.", MethodInfo.GetCurrentMethod().Name);
                // Ticks to milliseconds: 50000000 / 10000 = 5000 ms. Integer division drops any
                // sub-millisecond remainder.
                return myTimeout/10000;
            }
            // The value set is in milliseconds and is multiplied into ticks before storing.
            set
            {
                // Logs on every set, including values that are then rejected.
                trace.TraceInformation("{0} set called.", MethodInfo.GetCurrentMethod().Name);
                // Zero is rejected as well as negatives, so the stored timeout is always at least
                // 10000 ticks (1 ms).
                if (value > 0)
                {
                    // Milliseconds to ticks, e.g. 3000 ms * 10000 = 30000000 ticks, which every
                    // request passes to new TimeSpan(myTimeout).
                    myTimeout = value * 10000;
                    // Both outputs show ticks, not milliseconds, so setting 3000 prints 30000000.
                    Console.WriteLine("Information timeout: " + myTimeout);
                    trace.TraceInformation("Information timeout: " + myTimeout);
                }
                else
                {
                    trace.TraceError("Information: Configure timeout does not allow negative ConfigureTimeout: " + value);
                    // On rejection myTimeout keeps its previous value, so later requests still use
                    // the old timeout.
                    throw new InvalidDataException("Information: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// Gets the type designator string.
        /// </summary>
        /// <returns>Designator</returns>
        public string GetTypeDesignator()
        {
            // Like every request method, this checks state, builds one request, sends it with the
            // configured timeout, throws for responses HelperFunctions reports as common messages,
            // and then parses the status and string payload.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            // Every device call needs Initialize first, since iChiMessaging is only set there.
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                // Thrown when Initialize has not completed, including after the last Release,
                // since final release clears initialized.
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                // With the flags as this class sets them, the initialized check above fires first
                // after a final release, so this branch is reached only if released is true while
                // initialized still reads true.
                throw new ObjectDisposedException(ToString());
            }

            // Console output runs alongside the trace on every call and does not depend on trace
            // configuration.
            Console.WriteLine("\r\nGetTypeDesignator()");

            // A fresh message is built for each call, so no request state carries over between
            // calls.
            IsiMessage reqMsg = new IsiMessage();
            // Reads go to the phone info resource; the sub-block selector bytes that follow decide
            // which value comes back.
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            // Uses message id 21 with a single selector byte, unlike the product-code reads below,
            // which use id 11 with a two-byte selector.
            reqMsg.MessageId = (byte)21;//21
            reqMsg += (byte)4;//4
            // The second data byte is always 0 in this request.
            reqMsg += (byte)0;//Partial data pointer 
            // The true argument is used for every outgoing request and false for every response in
            // this class.
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            // Assigned only inside the try; the catch always throws, so rspMsg is set whenever
            // code below runs.
            IsiMessage rspMsg;
            try
            {
                // Any failure from messaging is reported as TimeoutException, carrying only the
                // original exception type in its message.
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            // The response is logged only when the send returned; a failed send leaves only the
            // timeout line in the trace.
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                // Both branches throw InvalidDataException; callers can tell the authentication
                // case from the unsupported case only by the message text.
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            // Starts empty and is returned unchanged on every path that does not reach the string
            // copy.
            string str = string.Empty;
            // Running byte offset into the response data, starting at the status byte.
            int i = 0;
            // Byte 0 of the response data is the status; 0 means success.
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // At least three data bytes are needed before byte 1 (sub-block count) and the string
            // fields are looked at.
            if (rspMsg.IsiDataLength > 2)
            {
                // Success needs status 0 and at least one sub-block; otherwise an empty string is
                // returned, not an exception.
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    byte[] resp = rspMsg.IsiData;//17, 0, 0, 0, 1, 9, 82, 80, 45, 53, 57, 48, 95, 59, 49 //response with valid value
                    // Byte 5 holds the string length including its terminating 0, and the
                    // characters start at byte 6.
                    i = 5;// response to string
                    // The terminator is not copied: with the example above, byte 5 is 9, so 8
                    // characters are read from bytes 6 to 13.
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    // Prints the bare character count to the console with no label.
                    Console.WriteLine("" + lenghtofstr);
                    // A length byte of 1 gives an empty string; a length byte of 0 makes the size
                    // -1, and creating the array then throws instead of returning empty.
                    char[] td = new char[lenghtofstr];
                    // Steps past the length byte so the copy starts at the first character.
                    i++;
                    // Copies exactly lenghtofstr bytes; the terminator counted in byte 5 is left
                    // behind.
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        // Each byte becomes one char directly, so only single-byte characters come
                        // through unchanged.
                        td[j] = (char)resp[i + j];
                    }
                    // The copied characters become the result; bytes after the counted characters
                    // are not read.
                    str = new string(td);
                    trace.TraceInformation("Type designator string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            // Empty string means the device gave no usable value; callers must check for it.
            return str;
        }

        /// <summary>
        /// Gets the product code string.
        /// </summary>
        /// <returns>Product code</returns>
        public string GetProductCode()
        {
            // Same flow as GetTypeDesignator, differing in the request body and in the label used
            // in the trace.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("GetProductCode()");

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            // Message id 11 is shared by GetProductCode, GetPsn, GetBasicProductCode and
            // GetModuleCode; only the two selector bytes below differ between them.
            reqMsg.MessageId = (byte)11;//11
            // The 16-bit selector is sent high byte first; selector 2 picks the product code here.
            reqMsg += (byte)HelperFunctions.MsOfWord((ushort)2);//Indication of manufactures product code
            // With selector 2 the data bytes are 0 then 2, so the request carries two data bytes
            // in all.
            reqMsg += (byte)HelperFunctions.LsOfWord((ushort)2); //
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                // Sent with the current myTimeout, so a ConfigureTimeout change takes effect from
                // the next request.
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            // Same starting parse state as GetTypeDesignator: an empty result and offset 0.
            string str = string.Empty;
            int i = 0;
            // The status byte is read before the length check, so a response whose data is at most
            // 2 bytes long still has its status logged.
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // Same response layout as GetTypeDesignator: status at byte 0, length with terminator
            // at byte 5, characters from byte 6.
            if (rspMsg.IsiDataLength > 2)
            {
                // Needs status 0 and a nonzero byte 1; if either fails, str stays empty and only a
                // warning is traced.
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    byte[] resp = rspMsg.IsiData;//17, 0, 0, 0, 1, 9, 82, 80, 45, 53, 57, 48, 95, 59, 49 //response with valid value
                    i = 5;// response to string
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    // For a length byte of 9 this array holds 8 characters.
                    char[] td = new char[lenghtofstr];
                    i++;
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        td[j] = (char)resp[i + j];
                    }
                    str = new string(td);
                    // Only the trace gets the parsed value; the console shows just the status.
                    trace.TraceInformation("Product code string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            // Empty on both warning paths, so an empty result does not tell a failing status from
            // a short response; only the trace does.
            return str;
        }
        /// <summary>
        /// Gets the product serial number.
        /// </summary>
        /// <returns>PSN</returns>
        public string GetPsn()
        {
            // Reads the serial number with the same request and parse as GetProductCode, changing
            // only the selector.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nGetPsn()");

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)11;//11
            // Selector 1 picks the serial number from the same request type as GetProductCode.
            reqMsg += (byte)HelperFunctions.MsOfWord((ushort)1);//Indication of manufactures psn
            // With selector 1 the data bytes are 0 then 1.
            reqMsg += (byte)HelperFunctions.LsOfWord((ushort)1); //
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            string str = string.Empty;
            int i = 0;
            // Status 0 with a nonzero sub-block count is required before the serial number is
            // parsed.
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            if (rspMsg.IsiDataLength > 2)
            {
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    byte[] resp = rspMsg.IsiData;//17, 0, 0, 0, 1, 9, 82, 80, 45, 53, 57, 48, 95, 59, 49 //response with valid value
                    i = 5;// response to string
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    char[] td = new char[lenghtofstr];
                    i++;
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        td[j] = (char)resp[i + j];
                    }
                    str = new string(td);
                    // The serial number is written to the trace in full.
                    trace.TraceInformation("PSN string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            return str;
        }
        /// <summary>
        /// Gets the basic product code.
        /// </summary>
        /// <returns>Basic product code</returns>
        public string GetBasicProductCode()
        {
            // A further read over message id 11; selector 8 is its only difference from
            // GetProductCode.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nGetBasicProductCode()");

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)11;//11
            // Selector 8 picks the basic product code from the same request type as
            // GetProductCode.
            reqMsg += (byte)HelperFunctions.MsOfWord((ushort)8);//Indication of basic product code
            // Selector 8 gives data bytes 0 then 8; the selectors 1, 2, 4 and 8 used by these four
            // reads are each a single distinct bit.
            reqMsg += (byte)HelperFunctions.LsOfWord((ushort)8); //
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            string str = string.Empty;
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            if (rspMsg.IsiDataLength > 2)
            {
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    byte[] resp = rspMsg.IsiData;//17, 0, 0, 0, 1, 9, 82, 80, 45, 53, 57, 48, 95, 59, 49 //response with valid value
                    i = 5;// response to string
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    char[] td = new char[lenghtofstr];
                    i++;
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        td[j] = (char)resp[i + j];
                    }
                    str = new string(td);
                    trace.TraceInformation("Basic product code string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            return str;
        }
        /// <summary>
        /// Gets the product module code.
        /// </summary>
        /// <returns>Product module code</returns>
        public string GetModuleCode()
        {
            // Same structure as the other message id 11 reads; a status other than 0 returns an
            // empty string rather than throwing.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nGetModuleCode()");

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)11;//11
            // Selector 4 picks the module code from the same request type as GetProductCode.
            reqMsg += (byte)HelperFunctions.MsOfWord((ushort)4);//Indication of modules product code
            // Selector 4 gives data bytes 0 then 4.
            reqMsg += (byte)HelperFunctions.LsOfWord((ushort)4); //
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            string str = string.Empty;
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            if (rspMsg.IsiDataLength > 2)
            {
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    byte[] resp = rspMsg.IsiData;//17, 0, 0, 0, 1, 9, 82, 80, 45, 53, 57, 48, 95, 59, 49 //response with valid value
                    i = 5;// response to string
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    char[] td = new char[lenghtofstr];
                    i++;
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        td[j] = (char)resp[i + j];
                    }
                    str = new string(td);
                    trace.TraceInformation("Module Code string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            return str;
        }

        #region // GetSomething functions

        /// <summary>
        /// Gets the hardware version.
        /// </summary>
        /// <returns>HW version</returns>
        public string GetHwVersion()
        {
            // Uses message id 7 with a six-byte request body; the response is parsed exactly as
            // for the message id 11 reads.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("GetHWversion()");

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            // Message id 7 is shared with GetSwVersion, GetEnoswVersion and GetModemSwVersion.
            reqMsg.MessageId = (byte)7;//7
            // Version requests send a 16-bit selector (2 here) followed by four zero bytes.
            reqMsg += (byte)HelperFunctions.MsOfWord((ushort)2);
            // Selector 2 gives bytes 0 then 2, and the four zeros below bring the request data to
            // six bytes.
            reqMsg += (byte)HelperFunctions.LsOfWord((ushort)2);//
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            string str = string.Empty;
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            if (rspMsg.IsiDataLength > 2)
            {
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    // Version strings use the same layout as the product codes: length with
                    // terminator at byte 5, characters from byte 6.
                    byte[] resp = rspMsg.IsiData;//17, 0, 0, 0, 1, 9, 82, 80, 45, 53, 57, 48, 95, 59, 49 //response with valid value
                    i = 5;// response to string
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    char[] td = new char[lenghtofstr];
                    i++;
                    // Prints an empty line to the console before the copy; it does not affect the
                    // result.
                    Console.WriteLine(string.Empty);
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        td[j] = (char)resp[i + j];
                    }
                    str = new string(td);
                    trace.TraceInformation("HW version string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            return str;
        }
        /// <summary>
        /// Gets the software version.
        /// </summary>
        /// <returns>SW version</returns>
        public string GetSwVersion()
        {
            // Same request layout and parse as GetHwVersion, with selector 1 in place of 2.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nGetSwVersion()");

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)7;//7
            // Selector 1 picks the software version; the four trailing zero bytes follow the same
            // layout as GetHwVersion.
            reqMsg += (byte)HelperFunctions.MsOfWord((ushort)1);
            // The data bytes become 0, 1, 0, 0, 0, 0.
            reqMsg += (byte)HelperFunctions.LsOfWord((ushort)1); //
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            string str = string.Empty;
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            if (rspMsg.IsiDataLength > 2)
            {
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    byte[] resp = rspMsg.IsiData;//17, 0, 0, 0, 1, 9, 82, 80, 45, 53, 57, 48, 95, 59, 49 //response with valid value
                    i = 5;// response to string
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    char[] td = new char[lenghtofstr];
                    i++;
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        td[j] = (char)resp[i + j];
                    }
                    str = new string(td);
                    trace.TraceInformation("SW version string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            return str;
        }
        /// <summary>
        /// Gets the EnOS version.
        /// </summary>
        /// <returns>EnOS version</returns>
        public string GetEnoswVersion()
        {
            // Keeps the six data bytes of the other message id 7 requests, but places the selector
            // in the last four of them.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nGetEnoswVersion()");

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)7;//7
            // Here the selector is a 32-bit value after two pad bytes, sent high byte first,
            // instead of the 16-bit form used by the other version reads.
            reqMsg += (byte)0;//pad 1
            reqMsg += (byte)0;//pad 2
            // For 8u the four selector bytes are 0, 0, 0, 8, so the full data is 0, 0, 0, 0, 0, 8,
            // compared with 0, 2, 0, 0, 0, 0 for GetHwVersion.
            reqMsg += HelperFunctions.HiByteOfDWord(8u); //Indication of EnOS SW
            reqMsg += HelperFunctions.HMidByteOfDWord(8u);//
            reqMsg += HelperFunctions.LMidByteOfDWord(8u);//
            reqMsg += HelperFunctions.LoByteOfDWord(8u);//
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            string str = string.Empty;
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            if (rspMsg.IsiDataLength > 2)
            {
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    // Parsed with the length fixed at byte 5; unlike GetModemSwVersion, no
                    // alternative layout is checked.
                    byte[] resp = rspMsg.IsiData;
                    i = 5;// response to string
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    char[] td = new char[lenghtofstr];
                    i++;
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        td[j] = (char)resp[i + j];
                    }
                    str = new string(td);
                    trace.TraceInformation("Type designator string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            return str;
        }
        /// <summary>
        /// Gets the modem SW version.
        /// </summary>
        /// <returns>Modem SW version</returns>
        public string GetModemSwVersion()
        {
            // Differs from the other version reads in one respect: byte 2 of the response decides
            // where the string length sits.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nGetModemSwVersion()");

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)7;//7
            // Selector 64 in the 16-bit form, same layout as GetHwVersion.
            reqMsg += (byte)HelperFunctions.MsOfWord((ushort)64);
            reqMsg += (byte)HelperFunctions.LsOfWord((ushort)64); //
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            reqMsg += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            string str = string.Empty;
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            if (rspMsg.IsiDataLength > 2)
            {
                if ((responseStatus == 0) && (rspMsg.IsiData[1] > 0))
                {
                    byte[] resp = rspMsg.IsiData;//17, 0, 0, 0, 1, 9, 82, 80, 45, 53, 57, 48, 95, 59, 49 //response with valid value
                    i = 5;// response to string
                    // When byte 2 is 100 the response carries two extra bytes before the length,
                    // so the length is read from byte 7 and the characters start at byte 8.
                    if (resp[2] == 100)
                    {
                        trace.TraceInformation("SB ID was like in previous DSP version.");
                        // Moves the length position from 5 to 7; after the increment below,
                        // characters are copied from byte 8.
                        i = i + 2;
                    }
                    // With byte 2 equal to 100 and byte 7 equal to 6, five characters are read
                    // from bytes 8 to 12; with any other byte 2 the length comes from byte 5 as in
                    // the other reads.
                    int lenghtofstr = resp[i] - 1;
                    trace.TraceInformation("Lenght of the string: " + lenghtofstr);
                    // Sized from whichever length byte was chosen above.
                    char[] td = new char[lenghtofstr];
                    i++;
                    for (int j = 0; j < lenghtofstr; j++)
                    {
                        td[j] = (char)resp[i + j];
                    }
                    str = new string(td);
                    trace.TraceInformation("Moden SW version string: " + str);
                }
                else
                {
                    trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            }
            else
            {
                trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            }
            return str;
        }
        #endregion // GetSomething functions

        #region // WriteSomething functions
        /// <summary>
        /// Writes the PSN.
        /// </summary>
        /// <param name="psn">PSN</param>
        /// <returns>True if written</returns>
        public bool WritePsn(string psn)
        {
            // Writes the value with message id 13 and reports the outcome only through the status
            // byte; a false return means the device answered with a nonzero status.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nWritePSN()");

            // Exactly 9 characters are accepted; the length byte below is then always 10.
            if (psn.Length != 9)
            {
                // The trace lines and the exception all come before any message is built, so a
                // wrong length sends nothing to the device.
                trace.TraceError("PSN string was not 9 characters long, it lenght was: " + psn.Length);
                trace.TraceError("PSN string was not 9 characters long, string was: " + psn);
                // The exception text ends with this instance's ToString result.
                throw new InvalidDataException("PSN string was not 9 characters long. " + this);
            }

            // Built only after the length check has passed.
            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            // Message id 13 is also used by WriteModuleCode, WriteBasicProductCode and
            // WriteProductCode; WriteHwid uses 9.
            reqMsg.MessageId = (byte)13;//13
            reqMsg += (byte)0;//pad 1
            reqMsg += (byte)1;//01
            // This third header byte differs per written value: 77 here, 73 in WriteHwid, and 80,
            // 79 and 78 in the module, basic product and product code writes.
            reqMsg += (byte)77;//4D
            // 0x10 here; the other four writes use 0x0C in this position.
            reqMsg += (byte)0x10;//10
            reqMsg += (byte)0x00;//00
            // Length field counts the terminating 0 appended after the characters.
            reqMsg += (byte)(psn.Length + 1);// string lenght plus terminatin 0 = 10
            trace.TraceInformation("Written PSN string: " + psn);
            foreach (char a in psn)
            {
                // Each char is cast to byte, so only its low 8 bits reach the device.
                reqMsg += (byte)a;
            }
            // This terminator is the one counted by the length byte; the two zeros after it are
            // not counted.
            reqMsg += (byte)0;//end of the string
            reqMsg += (byte)0;//pad 2
            // With the 9 character check, the request data is 18 bytes: six header bytes, nine
            // characters, the terminator and two trailing zeros.
            reqMsg += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            int i = 0;
            // Only byte 0 of the response is examined; writes parse no payload.
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // True only for status 0; any other status returns false rather than throwing.
            if (responseStatus == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Writes the HWID.
        /// </summary>
        /// <param name="hwid">HWID</param>
        /// <returns>True if written</returns>
        public bool WriteHwid(string hwid)
        {
            // Uses message id 9 rather than 13, a four-character value, and three zero bytes after
            // the terminator.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nWriteHWID()");

            // Exactly 4 characters are accepted, giving a length byte of 5.
            if (hwid.Length != 4)
            {
                trace.TraceError("HWID string was not 4 characters long, it lenght was: " + hwid.Length);
                trace.TraceError("HWID string was not 4 characters long, string was: " + hwid);
                // Unlike WritePsn, the exception carries only this instance's ToString text; the
                // length details go to the two trace lines above.
                throw new InvalidDataException(ToString());
            }

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)9;//9
            reqMsg += (byte)0;//pad 1
            reqMsg += (byte)1;//01
            reqMsg += (byte)73;//49 
            reqMsg += (byte)0x0C;//OC
            reqMsg += (byte)0x00;//00
            reqMsg += (byte)(hwid.Length + 1);// string lenght plus terminatin 0 = 5

            trace.TraceInformation("Written HWID string: " + hwid);
            // Same per-char byte cast as WritePsn; only the low 8 bits of each character are sent.
            foreach (char a in hwid)
            {
                reqMsg += (byte)a;
            }
            // Counted in the length byte of 5; the three zeros after it are not.
            reqMsg += (byte)0;//end of the string
            reqMsg += (byte)0;//pad 2
            reqMsg += (byte)0;//pad 3
            // The request data totals 14 bytes: six header bytes, four characters, the terminator
            // and three trailing zeros.
            reqMsg += (byte)0;//pad 4

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));

            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            int i = 0;
            // Read at offset 0, as in the other writes.
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // Status 0 means written; anything else returns false.
            if (responseStatus == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the module code.
        /// </summary>
        /// <param name="module">Module code</param>
        /// <returns>True if written</returns>
        public bool WriteModuleCode(string module)
        {
            // Sends seven characters with message id 13 and no padding after the terminator.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nWriteModuleCode()");

            // Exactly 7 characters are accepted, giving a length byte of 8.
            if (module.Length != 7)
            {
                trace.TraceError("Module code string was not 7 characters long, it lenght was: " + module.Length);
                trace.TraceError("Module code string was not 7 characters long, string was: " + module);
                throw new InvalidDataException(ToString());
            }

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)13;//13
            reqMsg += (byte)0;//pad 1
            reqMsg += (byte)1;//01
            reqMsg += (byte)80;//50
            reqMsg += (byte)0x0C;//OC
            reqMsg += (byte)0x00;//00
            reqMsg += (byte)(module.Length + 1);// string lenght plus terminatin 0 = 8
            // Traced before sending, so the value appears in the trace even if the send then
            // fails.
            trace.TraceInformation("Written Module Code string: " + module);
            // Characters are sent one byte each, followed by a single terminating 0.
            foreach (char a in module)
            {
                reqMsg += (byte)a;
            }
            // Nothing follows the terminator, so the data is 14 bytes: six header bytes, seven
            // characters and the terminator.
            reqMsg += (byte)0;//end of the string

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));

            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // Status 0 gives true and anything else false; exceptions come only from the checks,
            // the send and the common-message handling above.
            if (responseStatus == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the basic product code.
        /// </summary>
        /// <param name="basicprodcode">Basic product code</param>
        /// <returns>True if written</returns>
        public bool WriteBasicProductCode(string basicprodcode)
        {
            // Same layout as WriteModuleCode, differing only in the third header byte.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nWriteBasicProdcode()");

            // Exactly 7 characters are accepted, giving a length byte of 8.
            if (basicprodcode.Length != 7)
            {
                trace.TraceError("Basic Product Code string was not 7 characters long, it lenght was: " + basicprodcode.Length);
                trace.TraceError("Basic Product Code string was not 7 characters long, string was: " + basicprodcode);
                throw new InvalidDataException(ToString());
            }

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)13;//13
            reqMsg += (byte)0;//pad 1
            reqMsg += (byte)1;//01
            reqMsg += (byte)79;//4F
            reqMsg += (byte)0x0C;//OC
            reqMsg += (byte)0x00;//00
            reqMsg += (byte)(basicprodcode.Length + 1);// string lenght plus terminatin 0 = 8
            trace.TraceInformation("Written Basic Prod Code string: " + basicprodcode);
            // Each character adds one byte after the length byte of 8.
            foreach (char a in basicprodcode)
            {
                reqMsg += (byte)a;
            }
            // The request data totals 14 bytes for a seven-character value.
            reqMsg += (byte)0;//end of the string
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));

            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            if (responseStatus == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the product code.
        /// </summary>
        /// <param name="prodcode">Product code</param>
        /// <returns>True if written</returns>
        public bool WriteProductCode(string prodcode)
        {
            // Same layout as WriteModuleCode and WriteBasicProductCode, with its own third header
            // byte.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nWriteProdcode()");

            // Exactly 7 characters are accepted, giving a length byte of 8.
            if (prodcode.Length != 7)
            {
                trace.TraceError("Product code string was not 7 characters long, it lenght was: " + prodcode.Length);
                trace.TraceError("Product code string was not 7 characters long, string was: " + prodcode);
                throw new InvalidDataException(ToString());
            }

            IsiMessage reqMsg = new IsiMessage();
            reqMsg.Resource = PhoneInfoResource.ResourceId;//24
            reqMsg.MessageId = (byte)13;//13
            reqMsg += (byte)0;//pad 1
            reqMsg += (byte)1;//01
            reqMsg += (byte)78;//4e
            reqMsg += (byte)0x0C;//OC 12
            reqMsg += (byte)0x00;//00
            // Always 8 here, since the length was checked to be 7 just above.
            reqMsg += (byte)(prodcode.Length + 1); // string lenght plus terminatin 0
            trace.TraceInformation("Written Product Code string: " + prodcode);
            foreach (char a in prodcode)
            {
                reqMsg += (byte)a;
            }
            // The terminator ends the request; no trailing padding follows, matching
            // WriteModuleCode.
            reqMsg += (byte)0;//end of the string
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));

            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            #region common message ckeck
            if (HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion
            int i = 0;
            int responseStatus = rspMsg.IsiData[i];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // Status 0 means written; anything else returns false.
            if (responseStatus == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tests the server version.
        /// </summary>
        /// <returns>ServerVersion instance</returns>
        public ServerVersion TestServerVersion()
        {
            // Queries a different resource and returns a filled ServerVersion instead of a string,
            // reading the response at fixed offsets from byte 1 onward.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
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

            Console.WriteLine("\r\nTestServerVersion()");
            // A new message each call, like the other methods.
            IsiMessage reqMsg = new IsiMessage();
            // This request goes to the test server resource, not the phone info resource used by
            // the other methods.
            reqMsg.Resource = SosTestResource.ResourceId;//453
            // Message id 240 with data bytes 2 and 0.
            reqMsg.MessageId = (byte)240;// 240
            reqMsg += (byte)2;
            reqMsg += (byte)0; // Filler
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(reqMsg, true));
            IsiMessage rspMsg;
            try
            {
                rspMsg = iChiMessaging.SendAndReceive(reqMsg, new TimeSpan(myTimeout));
            }
            catch (Exception ex)
            {
                //-->Timeout
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(rspMsg, false));
            //<--
            ServerVersion data = new ServerVersion();

            #region common message ckeck
            if (!HelperFunctions.IsThisCommonMsg(rspMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(rspMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodInfo.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");

                }
                else
                {
                    trace.TraceError("Version did not received!");
                    throw new InvalidDataException("Service: " + MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            #endregion

            // Bytes 1 to 3 are the three version parts, joined with dots, e.g. 1, 4, 12 gives
            // "1.4.12".
            int i = 1;
            // Byte 0 is skipped; the version starts at byte 1.
            int version1 = rspMsg.IsiData[i];
            string temp1 = version1.ToString();
            i++;
            int version2 = rspMsg.IsiData[i];
            string temp2 = version2.ToString();
            i++;
            int version3 = rspMsg.IsiData[i];
            string temp3 = version3.ToString();
            data.version = temp1 + "." + temp2 + "." + temp3;
            trace.TraceInformation("Server version: " + data.version);

            i++;
            // Bytes 4, 5 and 6 hold year, month and day, in that order.
            int temp4 = rspMsg.IsiData[i];
            // The year is sent as one byte counted from 2000, so a byte of 15 gives year 2015.
            temp4 += 2000;
            i++;
            int month = rspMsg.IsiData[i];
            i++;
            int day = rspMsg.IsiData[i];
            // DateTime rejects month or day 0, so if either is zero both are set to 1 to keep the
            // constructor from throwing.
            if (month == 0 || day == 0)
            {
                trace.TraceWarning("Server reported date having zeros, date:{0}, month:{1}--> convert to ones ", day, month);
                month = 1;
                day = 1;
            }
            // A month above 12 or a day past the end of the month still makes the DateTime
            // constructor throw ArgumentOutOfRangeException; only zeros are replaced.
            DateTime releaseDate = new DateTime(temp4, month, day);
            trace.TraceInformation("Release date: " + releaseDate);
            data.releaseDate = releaseDate;
            // Moves to byte 7, the comment length.
            i++;
            // The comment string is length-prefixed with no terminator; every byte counted is
            // copied.
            int strlen = rspMsg.IsiData[i];
            // The length sits at byte 7, so a length of 3 copies bytes 8, 9 and 10, and a length
            // of 0 gives an empty comment.
            char[] a = new char[strlen];
            for (int q = 0; q < strlen; q++)
            {
                // The index moves before each read, so characters come from the bytes right after
                // the length byte.
                i++;
                // Each byte becomes one char directly, so only single-byte characters come through
                // unchanged in the comment.
                a[q] = (char)rspMsg.IsiData[i];
            }
            data.versionComment = new string(a);
            trace.TraceInformation("Version comment: " + data.versionComment);

            // Returned with version, releaseDate and versionComment set; no other member is
            // assigned here.
            return data;
        }
        #endregion // WriteSomething functions
        #endregion interface


    }
}

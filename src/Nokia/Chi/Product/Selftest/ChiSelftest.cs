/*
 * Wraps the device self-test service for one CHI connection: it builds ISI request messages byte
 * by byte, sends them through an IChiMessaging object and decodes fixed byte offsets in the
 * replies into arrays, result codes and result objects. Instances are shared per connection id
 * through a static dictionary guarded by a monitor with a 5000 ms wait; CreateInstance counts
 * references and Release tears down messaging only when the last reference goes. Callers must call
 * Initialize, which creates and initializes the messaging object, before any device request
 * method, or those methods throw InvalidOperationException. Every SendAndReceive reply is checked
 * for a common message and rejected with InvalidDataException; the two start methods only Send,
 * and WaitTestResults picks up a later reply with Wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

using NokiaChiConnectivity = Nokia.Chi.Connectivity;
using NokiaChiMessaging = Nokia.Chi.Connectivity.Messaging;
using NokiaMarvinUtilities = Nokia.Marvin.Utilities;
using NokiaConnectivityMessaging = Nokia.Connectivity.Messaging;
using NokiaConnectivityMessages = Nokia.Connectivity.Messaging.Messages;

using SelftestApi = Nokia.RD.MessageAPI.Selftest;

namespace Nokia.Chi.Product.Selftest
{
    /// <summary>
    /// Constructor class for the Selftest client interface in Chi
    /// This class exposes the methods which sends and receives ISI messages to phone
    /// This class provides Marvin Testcases the feasibility to trace all the ISI messages
    /// </summary>
    public class ChiSelftest : IChiSelftest, IInitializable, IReleasable
    {
        /// <summary>
        /// Return the Chi connection of this instance.
        /// </summary>
        public NokiaChiConnectivity.IChiConnection ChiConnection
        {
            // Returns the connection given at construction; InitializeMessaging passes it to
            // ChiMessaging.CreateInstance when no messaging object is supplied.
            get { return this.ChiConn; }
        }

        #region Private members
        /// <summary>
        /// Collection of the created instances.
        /// </summary>
        private static readonly Dictionary<string, ChiSelftest> ChiSelftestInstances;

        /// <summary>
        /// Guards ChiSelftestInstances and every ReferenceCount change; CreateInstance and
        /// ReleaseInstance wait at most 5000 ms for it and then throw
        /// SimultaneousResourceHandlingException instead of blocking.
        /// </summary>
        private static readonly object ChiSelftestInstancesFlagLock;

        /// <summary>
        /// Store ChiConnection instance.
        /// </summary>
        private readonly NokiaChiConnectivity.IChiConnection ChiConn;

        /// <summary>
        /// Store CHI messaging instance.
        /// </summary>
        private NokiaChiMessaging.IChiMessaging iChiMessaging;

        /// <summary>
        /// Releasing flag.
        /// </summary>
        private bool released;

        /// <summary>
        /// Describes if the interface has been initialized or not.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// The key for the instance dictionary.
        /// </summary>
        private string connectionId;

        #region Timeouts
        // Timeout for waiting reply from mobile
        private long myTimeout = 50000000; // default 5 secs

        #endregion

        /// <summary>
        /// Field for CHI tracing
        /// </summary>
        private NokiaMarvinUtilities.MarvinTraceSource trace;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the Selftest class.
        /// </summary>
        /// <param name="ChiConnection">Chi connection instance</param>
        protected ChiSelftest(NokiaChiConnectivity.IChiConnection ChiConnection)
        {
            // Checked before GetConnectionId is called, so a null connection gives
            // ArgumentNullException rather than a NullReferenceException.
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // The id is kept so Release can find this instance's dictionary entry; it is set to an
            // empty string after the final release.
            this.connectionId = ChiConnection.GetConnectionId();

            this.ChiConn = ChiConnection;

            // Initializing tracing
            MethodBase CurMethod = MethodBase.GetCurrentMethod();

            // Inside a constructor GetCurrentMethod returns the constructor itself, so the trace
            // source is named after this class's namespace and the next line logs the name
            // ".ctor".
            trace = new NokiaMarvinUtilities.MarvinTraceSource(CurMethod.DeclaringType.Namespace);
            this.trace.TraceInformation("{0} being initialized.", CurMethod.Name);
            this.trace.TraceInformation(
                "Version of {0}.dll is {1}.",
                Assembly.GetExecutingAssembly().GetName().Name,
                Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ChiSelftest()
        {
            // The static constructor runs before any static member is used, so the lock and
            // dictionary exist before the first CreateInstance call and both can stay readonly.
            ChiSelftestInstancesFlagLock = new object();
            ChiSelftestInstances = new Dictionary<string, ChiSelftest>();
        }

        /// <summary>
        /// Gets or sets the reference count of this instance.
        /// </summary>
        private int ReferenceCount { get; set; }
        #endregion Constructors

        /// <summary>
        /// Creates the ChiSelftest instance.
        /// </summary>
        /// <param name="ChiConnection">Chi connection instance.</param>
        /// <returns>ChiSelftest instance.</returns>
        public static IChiSelftest CreateInstance(NokiaChiConnectivity.IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // If another thread holds the lock for more than 5000 ms, the call fails here and
            // neither the dictionary nor any reference count is touched.
            if (!Monitor.TryEnter(ChiSelftestInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // Create a new instance if not already.
                if (!ChiSelftest.ChiSelftestInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    // Only the first call for a connection id builds an instance; later calls with
                    // a connection reporting the same id get that same object, even if the
                    // connection object differs.
                    ChiSelftest.ChiSelftestInstances[ChiConnection.GetConnectionId()] = new ChiSelftest(ChiConnection);
                }

                // Every call adds one reference, including the one that created the instance.
                // Example: two CreateInstance calls for one connection give the same object with
                // count 2; the first Release drops it to 1 and keeps messaging alive.
                ChiSelftest.ChiSelftestInstances[ChiConnection.GetConnectionId()].ReferenceCount++;
                return ChiSelftest.ChiSelftestInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                // Runs even when the constructor throws, so a failed creation never leaves the
                // lock held.
                Monitor.Exit(ChiSelftest.ChiSelftestInstancesFlagLock);
            }
        }

        /// <summary>
        /// Implements Connections's InitializeMessaging method.
        /// </summary>
        /// <param name="chiMessaging">IChiMessaging to be initialized.</param>
        internal virtual void InitializeMessaging(NokiaChiMessaging.IChiMessaging chiMessaging)
        {
            // A second call is a no-op once messaging is set, whatever argument it gets, so an
            // object passed here only takes effect before the first successful initialization.
            if (this.iChiMessaging == null)
            {
                if (chiMessaging == null)
                {
                    // With no object supplied, a new messaging object is created for this
                    // instance's connection.
                    this.iChiMessaging = NokiaChiMessaging.ChiMessaging.CreateInstance(this.ChiConnection);
                }
                else
                {
                    this.iChiMessaging = chiMessaging;
                }
                // Initialize is called on both a created and a supplied messaging object before
                // any request can use it.
                try
                {
                    this.iChiMessaging.Initialize();
                }
                catch
                {
                    // Clearing the field on failure lets a later Initialize call try again instead
                    // of skipping past a half-initialized object; the exception still reaches the
                    // caller.
                    this.iChiMessaging = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Resource interface initialization.
        /// </summary>
        public void Initialize()
        {
            // Because the instance is shared per connection, the flags checked here belong to
            // every holder; one holder's Initialize initializes it for all of them.
            if (this.released)
            {
                throw new ObjectDisposedException(this.ToString());
            }
            if (this.initialized)
            {
                return;
            }

            // Passing null makes InitializeMessaging create its own messaging object from the
            // connection.
            this.InitializeMessaging(null);
            // Set only after messaging initialized without throwing, so a failure leaves the
            // instance uninitialized and every request method keeps refusing with
            // InvalidOperationException.
            this.initialized = true;
        }

        /// <summary>
        /// Implements Connections's IsReleased method.
        /// </summary>
        /// <returns>Releasing flag.</returns>
        internal virtual bool IsReleased()
        {
            return this.released;
        }

        /// <summary>
        /// Implements Connections's IsInitialized method.
        /// </summary>
        /// <returns>Initialize flag.</returns>
        internal virtual bool IsInitialized()
        {
            return this.initialized;
        }

        /// <summary>
        /// Release method used by all release methods.
        /// </summary>
        /// <param name="releasing">Indicated the release method. True if called from release, false if called from finalizer.</param>
        protected virtual void Release(bool releasing)
        {
            // After the last reference has been released, further calls return at once without
            // touching the shared count.
            if (this.IsReleased())
            {
                return;
            }

            // The shared reference count is decremented first, under the static lock; if that lock
            // cannot be taken, the exception propagates and nothing is released.
            ReleaseInstance(this.connectionId);

            // Return if still have references.
            if (this.ReferenceCount > 0)
            {
                // While other holders still reference the shared instance, its messaging object
                // and flags are left untouched for them.
                return;
            }

            // Only the holder that drops the count to zero releases messaging, so a request that
            // another holder makes after that would find released set.
            if (this.iChiMessaging != null)
            {
                this.iChiMessaging.Release();
                this.iChiMessaging = null;
            }

            // Clearing initialized as well means a request method called afterwards fails the
            // IsInitialized check first, with InvalidOperationException, before the IsReleased
            // check is reached.
            this.released = true;
            this.initialized = false;
            this.connectionId = string.Empty;
        }

        /// <summary>
        /// Removes the instance identified by the given connection identifier.
        /// </summary>
        /// <param name="connectionId">Key of the instance.</param>
        private static void ReleaseInstance(string connectionId)
        {
            // Same 5000 ms lock wait as CreateInstance; on timeout the count is left as it was.
            if (!Monitor.TryEnter(ChiSelftestInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // An id that is not in the dictionary, such as one already removed, is ignored
                // without error.
                if (ChiSelftestInstances.ContainsKey(connectionId))
                {
                    ChiSelftest instance = ChiSelftestInstances[connectionId];

                    // The count is changed on the dictionary's instance for this id, which is the
                    // object CreateInstance handed out for that connection.
                    instance.ReferenceCount--;

                    // Removing the entry at zero means the next CreateInstance for this connection
                    // builds a fresh instance instead of reviving the released one.
                    if (instance.ReferenceCount <= 0)
                    {
                        ChiSelftest.ChiSelftestInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiSelftestInstancesFlagLock);
            }
        }

        #region IDisposable methods

        /// <summary>
        /// Release valid interface.
        /// </summary>
        public void Release()
        {
            // Each holder calls this once per CreateInstance call; the shared object is only torn
            // down when the last of those calls arrives.
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            this.Release(true);
            // Tells the runtime not to run a finalizer for this object once it has been released
            // explicitly.
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable methods

        #region IChiSelftest methods
        /// <summary>
        /// Configure transaction timeout in milliseconds.
        /// </summary>
        public long ConfigureTimeout
        {
            // The stored timeout is in ticks of 100 ns; dividing by TicksPerMillisecond (10,000)
            // turns the default 50,000,000 ticks into 5000 ms.
            get { return this.myTimeout / TimeSpan.TicksPerMillisecond; }
            set
            {
                trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
                // Zero and negative values both throw. Example: setting 2000 stores 20,000,000
                // ticks, which new TimeSpan(myTimeout) turns into 2 seconds for each later
                // exchange.
                if (value > 0)
                {
                    this.myTimeout = value * TimeSpan.TicksPerMillisecond;
                    // This console line prints the stored value in ticks, not the milliseconds the
                    // caller passed.
                    Console.WriteLine("Selftest timeout: " + myTimeout);
                }
                else
                {
                    throw new InvalidDataException("Selftest: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }
        #endregion


        #region IChiSelftest Members

        /// <summary>
        /// Read listed selftest name
        /// </summary>
        /// <param name="SelftesIDs">Selftest id table</param>
        /// <param name="peResult">Result for operation</param>
        /// <returns>Table names</returns>
        public Array ReadListedTestNames(int[] SelftesIDs , out EnumSelfTestResultCode peResult)
        {
            // Sends a names request for the given IDs in one sub-block and returns a string array
            // with one name per reply sub-block, reading the device result code from byte 10 of
            // the reply into peResult.
            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage;
            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;
            int padding;

            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // The initialized check comes first, so a fully released instance, whose initialized
            // flag is cleared, fails here with InvalidOperationException.
            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());

            Console.WriteLine("\r\nReadListedTestNames()");

            isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            // All requests in this class go to the same self-test resource; only the message id
            // and payload differ between methods.
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId = (byte)SelftestApi.MessageIds.ST_SELFTEST_NAMES_GET_REQ;

            // The second byte, constant 1 here, sits where ReadExtDetailedTestResults places its
            // execute flag.
            isiMessage += (byte)0x00; //Transaction
            isiMessage += (byte)0x01;   //Filler

            isiMessage += (byte)0x00; //Filler

            // Padding is never 0: a count that is already a multiple of 4 gets four zero bytes.
            // Example: 4 IDs give padding 4 and a length byte of 12; 3 IDs give padding 1 and a
            // length byte of 8.
            padding = 4 - (SelftesIDs.Length % 4);

            // Like the other listed requests, this length byte is 4 + count + padding. For 5 IDs
            // this byte is 12.
            isiMessage += (byte)(SelftesIDs.Length + 4 + padding); // SbCount

            isiMessage += (byte)(SelftesIDs.Length);     // SelfTestIndex
            isiMessage += (byte)(0);     // SubBlockLen

            // Each ID is sent as its low byte only, so an ID above 255 reaches the device
            // truncated.
            foreach (int i in SelftesIDs)
                isiMessage += (byte)i;

            //adding padding byte
            for (int i = 0; i < padding; i++)
            {
                isiMessage += (byte)0x00;
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));

            try
            {
                // Blocks until a reply arrives or the configured timeout passes; any exception
                // from messaging, not just a timeout, is rethrown as TimeoutException carrying
                // only the original exception type name.
                isiResponse = this.iChiMessaging.SendAndReceive(
                    isiMessage,
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            // A common-message reply means the device did not answer with self-test data;
            // authentication-required replies and all others are told apart only by the text of
            // the InvalidDataException.
            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int paddingLen = 0;
            int Sb = 0;

            String[] retVal;

            // Byte 10 of the reply holds the result code and byte 11 the sub-block count;
            // sub-blocks start at byte 12.
            int Index = 11;

            int num = (int)isiResponse[Index++];

            trace.TraceInformation("\nSub block count: " + num);
            Console.WriteLine("\nSub block count:" + num);
            // The array is sized from the reported count; if the loop stops early because the
            // reply ends, the remaining entries stay null.
            retVal = new String[num];

            Sb = 10;

            peResult = (EnumSelfTestResultCode)isiResponse[Sb];

            // The length check stops the walk if the sub-blocks claimed run past the reply,
            // instead of reading beyond it.
            for (int i = 0; i < num && Index < isiResponse.Length; i++)
            {
                // The name length is one less than the byte at offset 3 of the sub-block and its
                // text starts at offset 4. Example: a sub-block at 12 whose byte 15 is 6 yields a
                // 5-character name from bytes 16 to 20.
                paddingLen = (int)isiResponse[Index + 3] - 1;

                Sb = Index + 4;
                if (paddingLen > 0)
                {
                    char[] c;
                    c = new char[paddingLen];
                    for (int j = 0; j < paddingLen; j++)
                    {
                        // Each byte becomes one char directly, so non-ASCII bytes map to the
                        // matching Latin-1 code points.
                        c[j] = (char)isiResponse[Sb++];
                    }
                    retVal[i] = new string(c);
                }
                else
                {
                    retVal[i] = String.Empty;
                }
                Console.WriteLine("Added SelfTestName: " + retVal[i]);
                trace.TraceInformation("Added SelfTestName: " + retVal[i]);
                // Advances by the sub-block length byte at offset 1; with a length byte of 12, the
                // next sub-block after one at 12 starts at 24.
                Index += isiResponse[Index + 1];
            }

            return retVal;
        }

        /// <summary>
        /// Read listed selftest result
        /// </summary>
        /// <param name="SelftesIDs">Selftest id table</param>
        /// <param name="peResult">Result for operation</param>
        /// <returns>Array of integers. First column is for name id, second is for it's result.</returns>
        public Array ReadListedTestResult(int[] SelftesIDs, out EnumSelfTestResultCode peResult)
        {
            // Sends a results request for the given IDs and returns a flat int array of ID and
            // result pairs, with the device result code from byte 10 in peResult.
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());

            Console.WriteLine("\r\nReadListedTestResult()");


            // The request body is built exactly as in ReadListedTestNames, with the same
            // transaction, constant byte, length byte, count, IDs and padding.
            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId = (byte)SelftestApi.MessageIds.ST_RESULTS_GET_REQ;

            isiMessage += (byte)0x00; //Transaction
            isiMessage += (byte)0x01;   //Filler

            isiMessage += (byte)0x00;   //Filler

            // padding
            int padding = 4 - SelftesIDs.Length % 4;
            isiMessage += (byte)(4 + SelftesIDs.Length + padding);   // whole size of message:  4 bytes of header plus number of bytes
            isiMessage += (byte)(SelftesIDs.Length);     // SelfTestIndex
            isiMessage += (byte)(0);                           // SubBlockLen

            // IDs are cast to byte, so only the low byte of each one is sent.
            for (int i = 0; i < SelftesIDs.Length; i++)
                isiMessage += (byte)SelftesIDs[i];

            // padding
            for (int i = 0; i < padding; i++)
            {
                isiMessage += (byte)0x00;
            }

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));

            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;

            try
            {
                // Any messaging exception is rethrown as TimeoutException, as in the other request
                // methods.
                isiResponse = this.iChiMessaging.SendAndReceive(
                    isiMessage,
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            // Byte 10 is the result code and byte 11 the number of result entries that follow.
            int i1 = 10;

            peResult = (EnumSelfTestResultCode)isiResponse[i1];
            i1++;

            int num = (int)isiResponse[i1];

            trace.TraceInformation("\nSub block count: " + num);
            Console.WriteLine("\nSub block count: " + num);
            // Results are returned as pairs: element 2k holds the ID and 2k+1 its result. Example:
            // 2 entries fill a 4-element array from reply bytes 14, 15, 18 and 19.
            int[] v = new int[num * 2];
            for (int i = 0; i < num; i++)
            {
                // Each entry is taken to span four bytes, with the ID at its fourth byte and the
                // result at the next; no length byte or reply length is checked here.
                i1 += 3;
                v[i * 2] = (int)isiResponse[i1];
                i1++;
                v[i * 2 + 1] = (int)isiResponse[i1];
            }

            return v;

        }

        /// <summary>
        /// Read selftest IDs
        /// </summary>
        /// <param name="eAction">Action Field</param>
        /// <param name="peResult">Result for operation</param>
        /// <returns>Selftest IDs</returns>
        public Array ReadTestIDs  
            (EnumSelfTestAction eAction, out EnumSelfTestResultCode peResult)
        {            
            // Asks the device for the IDs of tests in the given action group and returns them as
            // an int array.
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());
            
            Console.WriteLine("\r\nReadTestIDs()");

            // The listed-tests action is answered locally with NotSupported and an empty array;
            // nothing is sent to the device.
            if (eAction == EnumSelfTestAction.eSelfTestActionListedTests)
            {
                peResult = EnumSelfTestResultCode.eSelfTestResultCodeNotSupported;
                return new int[0];
            }            

            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId = (byte)SelftestApi.MessageIds.ST_SELFTEST_LIST_GET_REQ;

            // The request carries the action as a byte followed by one zero byte, without the
            // sub-block layout the listed requests use.
            isiMessage += (byte)eAction;
            isiMessage += (byte)0x00;
            
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));

            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;
            
            try
            {
                isiResponse = this.iChiMessaging.SendAndReceive(
                    isiMessage,
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }
            
            // Byte 10 is the result code; the ID count is read from byte 14 and the IDs themselves
            // start at byte 16.
            int Index = 10;

            peResult = (EnumSelfTestResultCode)isiResponse[Index];

            // Example: a count of 3 at byte 14 returns the values of bytes 16, 17 and 18; bytes 11
            // to 13 and 15 are skipped.
            Index += 4;
            int numOfIds = isiResponse[Index];
            Index += 1;
            Index += 1;

            trace.TraceInformation("Test ID: " + numOfIds);
            Console.WriteLine("Test ID: " + numOfIds);

            // The count is one byte, so at most 255 IDs come back; a count of 0 gives an empty
            // array.
            int[] retVal = new int[numOfIds];

            for (int i = 0; i < numOfIds; i++)
            {
                retVal[i] = (int)isiResponse[Index];
                Index++;
            }
            return retVal;
        }

        /// <summary>
        /// Read test names
        /// </summary>
        /// <param name="eAction">Action Field</param>
        /// <param name="peResult">Result for operation</param>
        public Array ReadTestNames
            (EnumSelfTestAction eAction, out EnumSelfTestResultCode peResult)
        {            
            // Fetches the names of the tests in an action group and returns them as a string array
            // in reply order.
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());
            
            Console.WriteLine("\r\nGetSelftestNames()");

            // NotSupported is preset because the listed-tests early return below leaves without
            // assigning it again.
            peResult = EnumSelfTestResultCode.eSelfTestResultCodeNotSupported;

            if (eAction == EnumSelfTestAction.eSelfTestActionListedTests)
                return new int[0];            

            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId = (byte)SelftestApi.MessageIds.ST_SELFTEST_NAMES_GET_REQ;

            // Action byte plus a zero byte, the same short request ReadTestIDs sends but with the
            // names message id.
            isiMessage += (byte)eAction;
            isiMessage += (byte)0x00;
            
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));

            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;
            
            try
            {
                isiResponse = this.iChiMessaging.SendAndReceive(
                    isiMessage,
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }
            
            // The sub-block count is byte 11 and the walk starts at byte 12, the same layout
            // ReadListedTestNames decodes.
            int i = 11;
            
            int Index = i;
            int num = isiResponse[Index++];

            trace.TraceInformation("\nSub block count: " + num);
            Console.WriteLine("\nSub block count: " + num);
            String[] retVal = new String[num];

            int paddingLen = 0;
            int Sb = 0;
            
            // The increment step advances Index by the sub-block length byte at offset 1, so each
            // iteration starts at the next sub-block header.
            for (i = 0; i < num && Index < isiResponse.Length; Index += isiResponse[Index + 1], i++)
            {
                paddingLen = (int)isiResponse[Index + 3] - 1;

                Sb = Index + 4;
                if (paddingLen > 0)
                {
                    char[] c;
                    c = new char[paddingLen];
                    for (int j = 0; j < paddingLen; j++)
                    {
                        c[j] = (char)isiResponse[Sb++];
                    }
                    retVal[i] = new string(c);
                }
                else
                {
                    retVal[i] = String.Empty;
                }
                Console.WriteLine("Added SelfTestName: " + retVal[i]);
                trace.TraceInformation("Added SelfTestName: " + retVal[i]);
            }

            // Reaching this line sets Ok; the device result code in byte 10 is not read by this
            // method.
            peResult = EnumSelfTestResultCode.eSelfTestResultCodeOk;
            return retVal;
        }

        /// <summary>
        /// Read test results
        /// </summary>
        /// <param name="eAction">Action Field</param>
        /// <param name="peResult">Result for operation</param>
        /// <returns>Array of integers. First column is for name id, second is for it's result.</returns> 
        public Array ReadTestResults  
            (EnumSelfTestAction eAction, out EnumSelfTestResultCode peResult)
        {           
            // Reads the result of each test in an action group and returns them as flat ID and
            // result pairs.
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());
            
            Console.WriteLine("\r\nReadTestResult()");
            
            // The listed-tests action is refused locally with NotSupported and an empty array,
            // without any device traffic.
            if (eAction == EnumSelfTestAction.eSelfTestActionListedTests)
            {
                peResult = EnumSelfTestResultCode.eSelfTestResultCodeNotSupported;
                return new int[0];
            }
            
            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId = (byte)SelftestApi.MessageIds.ST_RESULTS_GET_REQ;

            // Action byte plus zero byte, the same two-byte payload used by ReadTestIDs and
            // ReadTestNames.
            isiMessage += (byte)eAction;
            isiMessage += (byte)0x00;
            
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));

            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;
            
            try
            {
                isiResponse = this.iChiMessaging.SendAndReceive(
                    isiMessage,
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }
            
            // Byte 10 is the result code and byte 11 the entry count; entries are then read four
            // bytes apart, the same as in ReadListedTestResult.
            int Index = 10;

            peResult = (EnumSelfTestResultCode)isiResponse[Index];
            Index++;
            int num = isiResponse[Index];

            trace.TraceInformation("\nSub block count: " + num);
            Console.WriteLine("\nSub block count: " + num);
            // Pairs are flattened: element 2k is the ID and 2k+1 its result. Example: 3 entries
            // read bytes 14/15, 18/19 and 22/23 into six elements.
            int[] retVal = new int[num*2];
            for (int i = 0; i < num; i++)
            {
                Index+=3;
                retVal[i*2] = (int)isiResponse[Index];
                Index++;
                retVal[i*2 + 1] = (int)isiResponse[Index];
            }
            return retVal;
        }


        /// <summary>
        /// Run detailed Selftest
        /// </summary>
        /// <param name="lIndex">Index</param>
        /// <param name="peResult">Result for operation</param>
        /// <returns>Test IDs</returns>
        public Array RunDetailedTest
            (long lIndex, out EnumSelfTestResultCode peResult)
        {            
            // Requests the detailed results for one test and returns the raw detail bytes from the
            // first sub-block of the reply.
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());
            
            Console.WriteLine("\r\nRunDetailedTest()");

            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId =
                (byte)SelftestApi.MessageIds.ST_DETAILED_RESULTS_GET_REQ;

            // The index is sent as its low byte only; values above 255 wrap.
            isiMessage += (byte)lIndex;
            isiMessage += (byte)0x00;
            
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));
            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;

            try
            {
                isiResponse = this.iChiMessaging.SendAndReceive(
                    isiMessage,
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            // Byte 10 is the result code and byte 11 the sub-block count.
            int index = 10;
            peResult = (EnumSelfTestResultCode)isiResponse[index];
            index++;
            int num = isiResponse[index];
            int tstID = 0;
            // With at least one sub-block, byte 15 gives the number of detail bytes and the data
            // starts at byte 16. Example: byte 15 equal to 4 returns bytes 16 to 19; a count of 0
            // returns an empty array.
            if (num > 0)
            {
                index+=4;
                tstID = isiResponse[index];
                index++;
            }

            trace.TraceInformation("\nTest ID: " + tstID);
            Console.WriteLine("\nTest ID's: " + tstID);
            // Only the first sub-block is decoded, however many the reply reports.
            byte[] retVal = new byte[tstID];

            for (int i = 0; i < tstID; i++)
            {
                retVal[i] = (byte)isiResponse[index];
                index++;
            }
            return retVal;
        }

        /// <summary>
        /// Start listed selftests
        /// </summary>
        /// <param name="vaIDs">Countable.</param>
        /// <returns>peResult Result for operation</returns>
        public EnumSelfTestResultCode StartListedTests
            (Array vaIDs)
        {            
            // Starts the given tests without waiting for any reply; results are collected later
            // through WaitTestResults.
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());

            // vaIDs must be non-null and hold values that can be unboxed to int, since the loop
            // below iterates it as int and the padding reads its Length.
            Array tests = vaIDs;
            // Print the results on console.
            Console.WriteLine("\r\nStartListedTests()");
            
            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId =
                (byte)SelftestApi.MessageIds.ST_RUN_REQ;

            // The request body uses the same listed sub-block layout as ReadListedTestNames, with
            // the run message id.
            isiMessage += (byte)0x00; //Transaction
            isiMessage += (byte)0x01;   //Filler

            isiMessage += (byte)0x00;   //Filler

            //adding padding
            int padding = 4 - (tests.Length % 4);
            isiMessage += (byte)(4 + tests.Length + padding);   // whole size of message:  4 bytes of header plus number of bytes
            isiMessage += (byte)(tests.Length);     // SelfTestIndex
            isiMessage += (byte)(0);                            // SubBlockLen

            // The loop variable is int, so each element is cast on the way out; an element of
            // another boxed type, such as long, throws InvalidCastException.
            foreach (int i in tests)
            {
                trace.TraceInformation("Test ID: " + String.Format("{0:x}", i));
                Console.WriteLine("Test ID: " + String.Format("{0:x}", i));
                isiMessage += (byte)i;
            }

            //adding padding byte
            for (int i = 0; i < padding; i++)
            {
                isiMessage += (byte)0x00;
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));

            // Send only queues the request; no reply or common-message check is done here.
            this.iChiMessaging.Send(isiMessage);

            // Ok is returned whenever Send does not throw; it says nothing about whether the
            // device ran the tests.
            EnumSelfTestResultCode result = EnumSelfTestResultCode.eSelfTestResultCodeOk;

            return result;
        }

        /// <summary>
        /// Do the selftest
        /// </summary>
        /// <param name="eAction">Action Field</param>
        /// <returns>peResult Result for operation</returns>
        public EnumSelfTestResultCode StartTests
            (EnumSelfTestAction eAction)
        {    
            // Starts every test of an action group without waiting; WaitTestResults reads the
            // outcome later.
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());

            // Print the results on console.
            Console.WriteLine("\r\nStartTests()");

            EnumSelfTestResultCode result = EnumSelfTestResultCode.eSelfTestResultCodeNotSupported;

            // The listed-tests action needs IDs, which this method does not take, so it is refused
            // locally with a warning and NotSupported.
            if (eAction == EnumSelfTestAction.eSelfTestActionListedTests)
            {
                trace.TraceWarning("StartTests stopped because wrong action: " + eAction);
                return result;
            }

            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId =
                (byte)SelftestApi.MessageIds.ST_RUN_REQ;

            // Action byte plus zero byte, sent with the same run message id that StartListedTests
            // uses.
            isiMessage += (byte)eAction;
            isiMessage += (byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));

            // Print the results on console.
            Console.WriteLine(string.Empty);

            // Fire-and-forget: the method returns Ok as soon as the send call completes.
            this.iChiMessaging.Send(isiMessage);

            result = EnumSelfTestResultCode.eSelfTestResultCodeOk;

            return result;
        }

        /// <summary>
        /// Wait the result of all Selftests
        /// </summary>
        /// <param name="peResult">Result for operation</param>
        /// <returns>Array of integers. First column is for name id, second is for it's result.</returns>
        public Array WaitTestResults    
            (out EnumSelfTestResultCode peResult)
        {
            // Waits for the next incoming reply, typically the one produced after StartTests or
            // StartListedTests, and decodes it as ID and result pairs.
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            
            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());
            
            Console.WriteLine("WaitTestResults()");
            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;
            
            try
            {
                // Wait receives without sending anything, using the same configured timeout as the
                // request methods; any exception is rethrown as TimeoutException.
                isiResponse = this.iChiMessaging.Wait(
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            // Unlike the request methods, the received message is not checked for a common reply;
            // byte 10 is taken as the result code and byte 11 as the entry count.
            int i = 10;
            peResult = (EnumSelfTestResultCode)isiResponse[i];

            i++;
            int num = (int)isiResponse[i];
            
            trace.TraceInformation("\nSub block count: " + num);
            Console.WriteLine("\nSub block count: " + num);
            // Flat pairs as in ReadTestResults: element 2k is the ID and 2k+1 its result, read
            // from four-byte entries starting at byte 14.
            int[] v = new int[num*2];
            for (int j = 0; j < num; j++)
            {                
                i += 3;
                v[j*2] = isiResponse[i];
                i++;
                v[j*2 + 1] = isiResponse[i];
            }
            return v;

        }

        /// <summary>
        /// Read 'extended detailed test results' from Device
        /// </summary>
        /// <param name="stID">SelfTestId</param>
        /// <param name="executeTest">Execute test or not</param>
        /// <returns>Data object within object collection</returns>
        public ExtendedResult ReadExtDetailedTestResults(int stID, bool executeTest)
        {
            // Requests the extended detailed result for one test, optionally running it, and
            // decodes the typed payload of the reply into an ExtendedResult.
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");

            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());

            Console.WriteLine("ReadExtDetailedTestResults()");

            // A one-element ID list lets the request reuse the listed sub-block layout used by the
            // other listed requests.
            int[] tests = new int[] { stID };

            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId = 
                (byte)SelftestApi.MessageIds.ST_SELFTEST_EXTENDED_REQ;

            isiMessage += (byte)0x00; //Transaction
            // This byte, constant 1 in the other listed requests, carries the execute flag here: 1
            // runs the test, 0 only reads its result.
            isiMessage += executeTest == true ? (byte)0x01 : (byte)0x00; //Filler

            isiMessage += (byte)0x00;   //Filler

            //adding padding
            int padding = 4 - (tests.Length % 4);
            isiMessage += (byte)(4 + tests.Length + padding);   // whole size of message:  4 bytes of header plus number of bytes
            isiMessage += (byte)(tests.Length);     // SelfTestIndex
            isiMessage += (byte)(0);                            // SubBlockLen

            // With one ID the padding is 3, so the length byte is 8 and the sub-block is eight
            // bytes long.
            foreach (int i in tests)
            {
                trace.TraceInformation("Test ID: " + String.Format("{0:x}", i));
                Console.WriteLine("Test ID: " + String.Format("{0:x}", i));
                isiMessage += (byte)i;
            }

            //adding padding byte
            for (int i = 0; i < padding; i++)
            {
                isiMessage += (byte)0x00;
            }
            
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));

            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;

            try
            {
                // Any exception from the exchange is rethrown as TimeoutException carrying the
                // original type name.
                isiResponse = this.iChiMessaging.SendAndReceive(
                    isiMessage,
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            // Byte 9 of the reply is read as the message id and checked against the value below
            // before anything else is decoded.
            int index = 9;
            
            int msgId = (int)isiResponse[index++];

            // If the message id does not match, the caller gets this object unchanged: the
            // requested ID, NotSupported and no data.
            ExtendedResult retVal = new ExtendedResult(stID, EnumSelfTestResultCode.eSelfTestResultCodeNotSupported);

            byte len;
            byte dataType;
            byte uiDataSize;
            byte[] bData;
            int elem;
            int ind;
            short numOfElem;
            short numOfValues;
            string sData;
            short[] shortData;
            int[] intData;
            byte[] byteData;

            // Only the extended detailed test results response is parsed
            if (msgId == 0xA1)
            {
                // Once the message id matches, the overall result code from byte 10 replaces
                // NotSupported, even if no sub-block is decoded afterwards.
                retVal.SelfTestResult = (EnumSelfTestResultCode)isiResponse[index++];

                int num = (int)isiResponse[index++];

                trace.TraceInformation("Sub block count: " + num);
                Console.WriteLine("\nSub block count: " + num);

                if (num >= 1)
                {
                    // Only a reply with exactly one sub-block is decoded; any other count returns
                    // just the overall result code.
                    if (num == 1)
                    {
                        // Skips the sub-block header so index reaches byte 17, which holds the
                        // test ID; the test's own result is at 18 and the data type at 19.
                        index += 5;

                        // The reply is decoded only if its ID equals the low byte of the requested
                        // ID; otherwise the overall result code is returned without data.
                        if (isiResponse[index++] == (byte)stID)
                        {
                            retVal.SelfTestResult = (EnumSelfTestResultCode)isiResponse[index++];

                            dataType = isiResponse[index++];
                            trace.TraceInformation("Data type of ST_SELFTEST_EXTENDED_RESP: " + dataType);
                            Console.WriteLine("Data type of ST_SELFTEST_EXTENDED_RESP: " + dataType);

                            // The data type selects how the payload after byte 19 is read; each
                            // case reads an element count at byte 20 and places the data after it.
                            switch (dataType)
                            {
                                case NokiaConnectivityMessages.ST_DATA_TYPE_STRUCT.BIT8:
                                    uiDataSize = 1;
                                    // BIT8: byte 20 is the element count and the bytes follow at
                                    // 21. Example: a count of 3 copies bytes 21 to 23.
                                    numOfElem = isiResponse[index];

                                    bData = new byte[numOfElem];
                                    index += uiDataSize;

                                    // Data holds the message without its header, so subtracting
                                    // HeaderLength turns the message offset used by the indexer
                                    // into the matching offset in Data.
                                    Buffer.BlockCopy(isiResponse.Data, (index - NokiaConnectivityMessages.IsiMessage.HeaderLength),
                                        bData, 0, numOfElem * uiDataSize);

                                    retVal.extendedResultData = bData;

                                    break;
                                case NokiaConnectivityMessages.ST_DATA_TYPE_STRUCT.STRING:

                                    uiDataSize = 1;

                                    // STRING: the count includes one byte that is not copied, so a
                                    // count of 6 yields a 5-character ASCII string; the count must
                                    // be at least 1 for the array size to be valid.
                                    numOfElem = isiResponse[index];
                                    byteData = new byte[numOfElem - 1];
                                    index += uiDataSize;

                                    Buffer.BlockCopy(isiResponse.Data, (index - NokiaConnectivityMessages.IsiMessage.HeaderLength),
                                       byteData, 0, (numOfElem - 1) * uiDataSize);

                                    sData = System.Text.Encoding.ASCII.GetString(byteData);

                                    retVal.extendedResultText = sData;

                                    break;

                                case NokiaConnectivityMessages.ST_DATA_TYPE_STRUCT.BIT16:

                                    uiDataSize = 2;

                                    // BIT16: the count is byte 20 but the values start at 22,
                                    // since index moves by the element size. Example: a count of 3
                                    // copies 6 bytes from offset 22.
                                    numOfElem = isiResponse[index];
                                    shortData = new short[numOfElem];
                                    index += uiDataSize;

                                    Buffer.BlockCopy(isiResponse.Data,
                                        index - NokiaConnectivityMessages.IsiMessage.HeaderLength,
                                        shortData,
                                        0,
                                        numOfElem * uiDataSize);

                                    // BlockCopy copies bytes in host order, so swapping each value
                                    // reverses that; on a little-endian host the wire bytes 0x01
                                    // 0x02 become 0x0102.
                                    for (elem = 0; elem < numOfElem; ++elem)
                                        shortData[elem] = HelperFunctions.SwapByteOrder(shortData[elem]);

                                    retVal.extendedResultData = shortData;
                                    break;

                                case NokiaConnectivityMessages.ST_DATA_TYPE_STRUCT.BIT32:

                                    uiDataSize = 4;

                                    // BIT32: the count is byte 20 and the values start at 24; each
                                    // four-byte value has its byte order swapped after the copy.
                                    numOfElem = isiResponse[index];
                                    intData = new int[numOfElem];
                                    index += uiDataSize;

                                    Buffer.BlockCopy(isiResponse.Data,
                                        index - NokiaConnectivityMessages.IsiMessage.HeaderLength,
                                        intData,
                                        0,
                                        numOfElem * uiDataSize);

                                    for (elem = 0; elem < numOfElem; ++elem)
                                        intData[elem] = HelperFunctions.SwapByteOrder(intData[elem]);

                                    retVal.extendedResultData = intData;
                                    break;

                                case NokiaConnectivityMessages.ST_DATA_TYPE_STRUCT.STRUCT:

                                    uiDataSize = 4;

                                    // STRUCT: byte 20 gives how many typed items follow; they
                                    // start at 24, each with its own header.
                                    numOfElem = isiResponse[index];

                                    // At most two data items are handled
                                    if (numOfElem > 2)
                                        numOfElem = 2;

                                    // Skips from the count byte to the first item, four bytes
                                    // further on at offset 24.
                                    index += uiDataSize;

                                    // Each pass moves index by the item's length byte. Example: a
                                    // first item at 24 with length 8 puts the second at 32.
                                    for (; numOfElem > 0; --numOfElem, index += len)
                                    {
                                        // From here on the item is read directly through Data
                                        // offsets, so ind is converted once per item.
                                        ind = index - NokiaConnectivityMessages.IsiMessage.HeaderLength;

                                        len = isiResponse.Data[ind + 1];

                                        // Each item's first byte must be the data-type sub-block
                                        // id; any other value aborts the whole call with
                                        // SimultaneousResourceHandlingException.
                                        if (isiResponse.Data[ind] != NokiaConnectivityMessages.ST_DATA_TYPE_L.ST_DATA_TYPE_ID)
                                            throw new SimultaneousResourceHandlingException("ReadExtDetailedTestResults: Wrong SB Id in the response from device!");

                                        // Skips the item id and length bytes; the next byte is the
                                        // item's data type, then a value count, then the values.
                                        ind += 2;
                                        dataType = isiResponse.Data[ind++];

                                        trace.TraceInformation("Data type of ST_DATA_TYPE_STRUCT: " + dataType);
                                        Console.WriteLine("Data type of ST_DATA_TYPE_STRUCT: " + dataType);

                                        switch (dataType)
                                        {
                                            case NokiaConnectivityMessages.ST_DATA_TYPE_L.BIT8_SINGLE_VALUE:

                                                uiDataSize = 1;
                                                // One byte gives the value count and the bytes
                                                // follow; a later item of a data type replaces the
                                                // extendedResultData set by an earlier one.
                                                bData = new byte[isiResponse.Data[ind]];
                                                ind++;
                                                Buffer.BlockCopy(isiResponse.Data, ind, bData, 0, bData.Length * uiDataSize);

                                                retVal.extendedResultData = bData;

                                                break;

                                            case NokiaConnectivityMessages.ST_DATA_TYPE_L.STRING_VALUE:

                                                uiDataSize = 1;

                                                // String items write extendedResultText, so a string
                                                // item and a numeric item in the same struct both
                                                // survive in the result; the count includes one byte
                                                // that is not copied.
                                                numOfValues = isiResponse.Data[ind];
                                                byteData = new byte[numOfValues - 1];
                                                ind++;
                                                Buffer.BlockCopy(isiResponse.Data, ind, byteData, 0, (numOfValues - 1) * uiDataSize);
                                                sData = System.Text.Encoding.ASCII.GetString(byteData);

                                                retVal.extendedResultText = sData;

                                                break;

                                            case NokiaConnectivityMessages.ST_DATA_TYPE_L.BIT16_SINGLE_VALUES:

                                                uiDataSize = 2;

                                                // Sixteen-bit values are copied after their count
                                                // byte and byte-swapped one by one, as in the BIT16
                                                // case above.
                                                numOfValues = isiResponse.Data[ind];
                                                shortData = new short[numOfValues];
                                                ind++;
                                                Buffer.BlockCopy(isiResponse.Data, ind, shortData, 0, numOfValues * uiDataSize);

                                                for (elem = 0; elem < numOfValues; ++elem)
                                                    shortData[elem] = HelperFunctions.SwapByteOrder(shortData[elem]);

                                                retVal.extendedResultData = shortData;

                                                break;

                                            case NokiaConnectivityMessages.ST_DATA_TYPE_L.BIT32_SINGLE_VALUES:

                                                uiDataSize = 4;

                                                numOfValues = isiResponse.Data[ind];
                                                intData = new int[numOfValues];
                                                ind++;
                                                Buffer.BlockCopy(isiResponse.Data, ind, intData, 0, numOfValues * uiDataSize);

                                                for (elem = 0; elem < numOfValues; ++elem)
                                                    intData[elem] = HelperFunctions.SwapByteOrder(intData[elem]);

                                                retVal.extendedResultData = intData;

                                                break;
                                            // An unknown item type is skipped, but the loop still
                                            // advances by its length byte to the next item.
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                case NokiaConnectivityMessages.ST_DATA_TYPE_STRUCT.EMPTY:
                                default:
                                    // An empty or unknown top-level type yields an empty array, so
                                    // extendedResultData is not null for these types.
                                    retVal.extendedResultData = new Array[0];
                                    break;
                            }
                        }
                    }
                }
            }
            // The test's own result code replaces the overall one only when the returned ID
            // matched the request.
            return retVal;
        }

        /// <summary>
        /// Read detailed description for the selftest
        /// </summary>
        /// <param name="stID">SelfTestId</param>
        /// <returns>Selftest description as SelftestDescription object</returns>
        public SelftestDescription ReadSelftestDescription(int stID)
        {
            // Builds a SelftestDescription from two exchanges: the short name from
            // ReadListedTestNames, then the friendly name and description texts from an
            // extended-names request.
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");
            if (IsReleased())
                throw new ObjectDisposedException(this.ToString());
            
            Console.WriteLine("ReadSelftestDescription()");

            SelftestDescription retVal = new SelftestDescription();

            retVal.Id = stID;

            int[] tests = new int[] { stID };
            EnumSelfTestResultCode res;
            
            // This nested call sends its own request and can throw on its own, in which case no
            // extended-names request is sent.
            Array name = ReadListedTestNames(tests, out res);

            // Takes the first returned name; an empty array makes GetValue throw, and a reply that
            // ended early leaves Name null.
            retVal.Name = (string)name.GetValue(0);

            NokiaConnectivityMessaging.Messages.IsiMessage isiMessage = new NokiaConnectivityMessaging.Messages.IsiMessage();
            isiMessage.Resource = SelftestApi.SelftestResource.ResourceId;
            isiMessage.MessageId =
                (byte)SelftestApi.MessageIds.ST_SELFTEST_EXTENDED_NAMES_GET_REQ;

            // The extended-names request carries only the low byte of the test ID, with no
            // transaction or padding bytes.
            isiMessage += (byte)stID;
            
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiMessage, true));
            NokiaConnectivityMessaging.Messages.IsiMessage isiResponse;

            try
            {
                isiResponse = this.iChiMessaging.SendAndReceive(
                    isiMessage,
                    new TimeSpan(this.myTimeout));
            }
            catch (Exception ex)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: " + ex.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            // Byte 10 is the result code, read into res; byte 11 is the sub-block count and
            // sub-blocks start at byte 12.
            int index = 10;
            res = (EnumSelfTestResultCode)isiResponse[index];
            index++;

            int sbCount = (int)isiResponse[index];
            index++;

            short sbId;
            short sbLen;

            byte[] bData;
            char[] chData;

            // Each pass advances index by the sub-block length read from its header; a length of 0
            // would make every remaining pass read the same sub-block.
            for (int i = 0; i < sbCount; ++i, index += sbLen)
            {
                // A sub-block starts with a two-byte id and a two-byte length, both combined with
                // MsLsToWord, then one byte that is skipped; content starts five bytes in.
                int tmpIndex = index;
                sbId = HelperFunctions.MsLsToWord(isiResponse[index], isiResponse[tmpIndex + 1]);
                tmpIndex += 2;

                sbLen = HelperFunctions.MsLsToWord(isiResponse[tmpIndex], isiResponse[tmpIndex + 1]);
                tmpIndex += 2;
                tmpIndex++;

                trace.TraceInformation("Sub Block ID: {0} under handling", sbId);
                switch ((SelftestApi.SubblockIds)sbId)
                {
                    case SelftestApi.SubblockIds.ST_SB_SELFTEST_FRIENDLY_NAME:

                        // The friendly name has a one-byte length right after the header. Example:
                        // a sub-block at 12 has its length at 17 and its text from 18.
                        short friendlyNameLen = isiResponse[tmpIndex++];
                        bData = new byte[friendlyNameLen];
                        Buffer.BlockCopy(isiResponse.Data, (tmpIndex - NokiaConnectivityMessages.IsiMessage.HeaderLength), bData, 0, friendlyNameLen);
                        retVal.FriendlyName = Encoding.ASCII.GetString(bData);
                        chData = new char[] { (char)0x0 };
                        // Trim removes NUL characters only at the start and end of the friendly
                        // name, not inside it.
                        retVal.FriendlyName = retVal.FriendlyName.Trim(chData);
                      
                        break;

                    case SelftestApi.SubblockIds.ST_SB_SELFTEST_DEFINITION_DESCRIPTION:

                        // The description sub-blocks skip one more byte and read a two-byte
                        // length; for a sub-block at 12 the length is at 18 and 19 and the text
                        // starts at 20.
                        tmpIndex++;
                        short descLen = HelperFunctions.MsLsToWord(isiResponse[tmpIndex], isiResponse[tmpIndex + 1]);
                        tmpIndex += 2;
                        bData = new byte[descLen];
                        Buffer.BlockCopy(isiResponse.Data, (tmpIndex - NokiaConnectivityMessages.IsiMessage.HeaderLength), bData, 0, descLen);
                        retVal.Description = Encoding.ASCII.GetString(bData);
                        // Replace removes every NUL character, including any inside the text,
                        // unlike the trim used for the friendly name.
                        retVal.Description = retVal.Description.Replace("\0", string.Empty);

                        break;

                    case SelftestApi.SubblockIds.ST_SB_SELFTEST_METHOD_DESCRIPTION:

                        tmpIndex++;
                        short methDescLen = HelperFunctions.MsLsToWord(isiResponse[tmpIndex], isiResponse[tmpIndex + 1]);
                        tmpIndex += 2;
                        bData = new byte[methDescLen];
                        Buffer.BlockCopy(isiResponse.Data, (tmpIndex - NokiaConnectivityMessages.IsiMessage.HeaderLength), bData, 0, methDescLen);
                        retVal.MethodDescription = Encoding.ASCII.GetString(bData);
                        retVal.MethodDescription = retVal.MethodDescription.Replace("\0", string.Empty);

                        break;

                    case SelftestApi.SubblockIds.ST_SB_SELFTEST_DETAILED_RESPONSE_DESCRIPTION:

                        tmpIndex++;
                        short extDescLen = HelperFunctions.MsLsToWord(isiResponse[tmpIndex], isiResponse[tmpIndex + 1]);
                        tmpIndex += 2;
                        bData = new byte[extDescLen];
                        Buffer.BlockCopy(isiResponse.Data, (tmpIndex - NokiaConnectivityMessages.IsiMessage.HeaderLength), bData, 0, extDescLen);
                        retVal.DetailedDataDescription = Encoding.ASCII.GetString(bData);
                        retVal.DetailedDataDescription = retVal.DetailedDataDescription.Replace("\0", string.Empty);

                        break;
                    default:

                        // An unknown sub-block id is logged and skipped; the loop still moves on
                        // by its length.
                        this.trace.TraceError("{0}: Unknown sBId:{1}", MethodBase.GetCurrentMethod().Name, sbId);
                        break;
                }

            }
            return retVal;
        }

        /// <summary>
        /// SelftestItem initializing method based on given parameters
        /// </summary>
        /// <param name="id">Selftest id</param>
        /// <param name="name">Selftest name</param>
        /// <param name="execute">Indicator for executing test after reading anout it or not</param>
        /// <param name="description">Selftest description</param>
        /// <returns>Pre-filled SelftestItem instance</returns>
        private SelftestItem SelftestInit(int id, string name, bool execute, string description)
        {
            // Copies the four values into a new SelftestItem; it does no device traffic and no
            // checks.
            SelftestItem test = new SelftestItem();

            test.Id = id;
            test.Name = name;
            test.Execute = execute;
            test.Description = description;

            return test;
        }

        /// <summary>
        /// Constructor and Pre-filler method for availeble pre-defined selftests
        /// </summary>
        /// <returns>Pre-filled instance of collection with available SelftestItems</returns>
        public SelftestCollection ReadPreDefinedSelftestInfo()
        {
            // Lists the self-tests defined by the StSelftestId enumeration without contacting the
            // device; it needs no Initialize call and works after Release.
            SelftestCollection retVal = new SelftestCollection();
            Array values = Enum.GetValues(typeof(SelftestApi.Tables.StSelftestId));

            for (int i = 0; i < values.Length; i++ )
            {
                // Each enum value becomes one item whose Id is the value and whose Name is the
                // enum member name, with Execute false and an empty description.
                retVal.Add(SelftestInit((int)values.GetValue(i), Enum.GetName(typeof(SelftestApi.Tables.StSelftestId), values.GetValue(i)), false, String.Empty));
            }


            return retVal;
        }

        #endregion
    }
}

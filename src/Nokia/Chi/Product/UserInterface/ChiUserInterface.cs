/*
 * Runs device test requests over a connection's messaging channel and returns their status bytes
 * and parsed reply data, while sharing one object per connection id. CreateInstance looks up or
 * builds that object in a static map under a lock and raises its reference count. Initialize then
 * creates the messaging object that every test method sends through. Each test method builds one
 * request, waits up to the per-instance timeout for the reply, rejects common replies and decodes
 * fixed byte offsets. Each CreateInstance is paired with one Release, and only the release that
 * brings the count to zero frees the messaging object and removes the map entry.
 */
#define TRACE
using System;
using System.Collections.Generic;
using Nokia.Chi;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using System.Reflection;
using Nokia.Marvin.Utilities;
using System.Threading;
using System.IO;

namespace Nokia.Chi.Product.UserInterface
{
    public class ChiUserInterface : IChiUserInterface, IInitializable, IReleasable
    {
         /// <summary>
         /// One shared instance per connection id, counted by ReferenceCount. Read and change it
         /// only while holding ChiUserInterfaceInstancesFlagLock.
         /// </summary>
         private static readonly Dictionary<string, ChiUserInterface> ChiUserInterfaceInstances;
         /// <summary>
         /// Both CreateInstance and ReleaseInstance lock this one static object. Every instance
         /// therefore contends for the same lock, because the map it guards is a plain Dictionary,
         /// which is not safe to change from several threads at once.
         /// </summary>
         private static readonly object ChiUserInterfaceInstancesFlagLock;
         /// <summary>
         /// The runtime runs a static constructor once, before the first use of any static member.
         /// The lock and the map therefore exist before the first CreateInstance call reaches them.
         /// </summary>
         static ChiUserInterface()
         {
               ChiUserInterfaceInstancesFlagLock = new object();
               ChiUserInterfaceInstances = new Dictionary<string, ChiUserInterface>();
         }
        /// <summary>
        /// Set once in the constructor and readonly afterwards. InitializeMessaging builds the
        /// default messaging object from it through the ChiConnection property.
        /// </summary>
        private readonly IChiConnection ChiConn;
        public IChiConnection ChiConnection { get { return ChiConn; } }
		/// <summary>
		/// Null until InitializeMessaging succeeds, and null again after the final release. Every
		/// test method sends its request through this object.
		/// </summary>
		private IChiMessaging iChiMessaging;
        /// <summary>
        /// The pair moves through three states: (false, false) when new, (false, true) after
        /// Initialize, and (true, false) after the final release. Nothing in this class sets
        /// released back to false, so a released object is not reused. A later CreateInstance for
        /// the same id builds a new object instead.
        /// </summary>
        private bool released, initialized;
        /// <summary>
        /// Cached when the object is constructed so that Release can find the map entry this object
        /// was stored under. The final release sets it to an empty string.
        /// </summary>
        private string connectionId;
        /// <summary>
        /// Held in ticks of 100 ns, as TimeSpan(long) expects: 50,000,000 ticks is 5 seconds.
        /// ConfigureTimeout reads and writes it in milliseconds.
        /// </summary>
        private long myTimeout=50000000;
        /// <summary>
        /// Each instance has its own trace source. The constructor names it after the namespace of
        /// the declaring type.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Protected so callers go through CreateInstance, which shares one instance per connection
        /// id and keeps the reference count. Building one directly skips that count.
        /// </summary>
        protected ChiUserInterface(IChiConnection ChiConnection)
		{
            // Checked before the connection is used, because the next line calls GetConnectionId
            // on it.
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Read once here and kept. If the connection later reported a different id, Release
            // would still look up the id cached at this point.
            connectionId = ChiConnection.GetConnectionId();
            this.ChiConn = ChiConnection;
            // Inside a constructor, GetCurrentMethod returns the constructor itself. Its
            // DeclaringType is therefore this class even when a subclass is being built, and the
            // traced name is ".ctor".
            MethodBase CurMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(CurMethod.DeclaringType.Namespace);
            trace.TraceInformation("{0} being initialized.", CurMethod.Name);
            // GetExecutingAssembly returns the assembly that holds this code, so the traced name
            // and version belong to that assembly and not to the caller's.
            trace.TraceInformation("Version of {0}.dll is {1}.",
            Assembly.GetExecutingAssembly().GetName().Name,
            Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

         /// <summary>
         /// CreateInstance raises it by one and ReleaseInstance lowers it by one, both while
         /// holding the lock. It starts at 0. An object built directly and never stored in the map
         /// keeps 0, so its first Release is treated as the final one.
         /// </summary>
         private int ReferenceCount { get; set; }
         /// <summary>
         /// Returns the instance already kept for this connection id, or makes a new one, and adds
         /// one to its count. Each call must be matched by one Release. Initialize must still be
         /// called before any test method.
         /// </summary>
         public static IChiUserInterface CreateInstance(IChiConnection ChiConnection)
         {
            // Checked before the lock is taken, so a null argument fails at once and never waits
            // for the lock.
            if (ChiConnection == null)
            {
               throw new System.ArgumentNullException("ChiConnection");
            }
    
            // Waits up to 5000 ms for the lock. If another create or release holds it longer, this
            // throws rather than waiting without limit.
            if (!Monitor.TryEnter(ChiUserInterfaceInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            // The try begins only after TryEnter has succeeded. The finally therefore never calls
            // Monitor.Exit on a lock this thread does not hold, which would throw
            // SynchronizationLockException.
            try
            {
                // GetConnectionId is called four times, and all four lookups rely on it returning
                // the same string each time. Two connection objects that report the same id share
                // one instance. The second caller's connection object is not stored, and requests
                // go through the first caller's connection.
                if (!ChiUserInterfaceInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    // The constructor runs while the lock is held, so its tracing delays any other
                    // CreateInstance or ReleaseInstance. A constructor exception leaves the map
                    // unchanged, and the finally still releases the lock.
                    ChiUserInterfaceInstances[ChiConnection.GetConnectionId()] = new ChiUserInterface(ChiConnection);
                }
                
                // The count goes up on every call, including the first one, so a fresh instance
                // leaves here with a count of 1.
                ChiUserInterfaceInstances[ChiConnection.GetConnectionId()].ReferenceCount += 1;
                // The same object is returned to every caller with this id. As a result, one
                // caller's ConfigureTimeout change also applies to the requests of every other
                // holder.
                return ChiUserInterfaceInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiUserInterfaceInstancesFlagLock);
            }
         }
		 
		 /// <summary>
		 /// Sets up messaging once. A later call does nothing while a messaging object exists. A
		 /// null argument makes a messaging object for this connection, and a non-null one is used
		 /// as given, which lets a subclass supply its own.
		 /// </summary>
		 internal virtual void InitializeMessaging(IChiMessaging chiMessaging)
        {
            // This check is what makes the method run once. A second call with a different
            // argument is ignored while a messaging object exists.
            if (iChiMessaging == null)
            {
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    // The default messaging object is built from the connection given to the
                    // constructor.
                    iChiMessaging = ChiMessaging.CreateInstance(ChiConnection);
                }

                try
                {
                    // The field is assigned before Initialize is called, so the catch below can
                    // undo the assignment if Initialize throws.
                    iChiMessaging.Initialize();
                }
                catch
                {
                    // Clearing the field means a later call starts over and builds a new messaging
                    // object. Without this, the early null check would keep a messaging object
                    // that never finished initializing.
                    iChiMessaging = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Must be called before any test method, because they all throw InvalidOperationException
        /// until it has run. Calling it again is harmless, but calling it after the final release
        /// throws ObjectDisposedException.
        /// </summary>
        public void Initialize()
        {
            if (released)
            {
                throw new ObjectDisposedException(this.ToString());
            }
            // A second call after success returns here and leaves the existing messaging object in
            // place.
            if (initialized)
            {
                return;
            }
            // Passing null asks for the default messaging object built from the connection. An
            // override of InitializeMessaging can supply a different one.
            InitializeMessaging(null);
            // Set only after InitializeMessaging returns. If messaging setup throws, the flag
            // stays false and the test methods keep rejecting calls.
            initialized = true;
        }
        /// <summary>
        /// The test methods and Release call this virtual accessor rather than reading the field,
        /// so a subclass can change what counts as released.
        /// </summary>
        internal virtual bool IsReleased()
        {
            return released;
        }
        internal virtual bool IsInitialized()
        {
            return initialized;
        }
        /// <summary>
        /// Each call gives back one reference. The instance is only marked released, with tracing
        /// dropped and the id cleared, once the shared count reaches zero. Until then it stays
        /// usable for the other holders.
        /// </summary>
        protected virtual void Release(bool releasing)
        {
            // After the final release, later calls stop here before ReleaseInstance. A spare call
            // therefore cannot lower the count of a newer object stored under the same id.
            if (IsReleased())
            {
                return;
            }
            // This must run before the count check, because ReleaseInstance is where the count is
            // lowered.
            ReleaseInstance(connectionId);
            // Example: two CreateInstance calls leave the count at 2. The first Release lowers it
            // to 1 and returns here, leaving messaging open for the other holder. The second
            // Release lowers it to 0, and the map entry is then gone.
            if (ReferenceCount > 0)
            {
                return;
            }
            // The messaging object can still be null here if Initialize was never called or if it
            // failed.
            if (iChiMessaging != null)
            {
                iChiMessaging.Release();
                iChiMessaging = null;
            }
            released = true;
            initialized = false;
            // Clearing the id happens last. Earlier steps still needed the id to find the map
            // entry.
            connectionId = String.Empty;
        }

        /// <summary>
        /// Lowers the count for this id and drops the map entry at zero or below, so the next
        /// CreateInstance for that connection builds a new instance. An id not in the map is
        /// ignored.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            // Uses the same 5000 ms limit as CreateInstance. The try below starts only after the
            // lock has been taken.
            if (!Monitor.TryEnter(ChiUserInterfaceInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // Looks the entry up by the id passed in. This is the instance's cached id, which
                // is the key CreateInstance stored it under.
                if (ChiUserInterfaceInstances.ContainsKey(connectionId))
                {
                    ChiUserInterface instance = ChiUserInterfaceInstances[connectionId];
                    instance.ReferenceCount -= 1;
                    if (instance.ReferenceCount <= 0)
                    {
                        // Once removed, the next CreateInstance for this id builds a new instance.
                        // Any reference still held to the old one points to an object that is
                        // released or about to be released.
                        ChiUserInterfaceInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiUserInterfaceInstancesFlagLock);
            }
        }
        /// <summary>
        /// Traces before releasing, because the last release sets trace to null.
        /// </summary>
        public void Release()
        {
            // Traces on every call, including calls that only lower the count.
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            Release(true);
            // Tells the runtime not to run a finalizer for this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// In milliseconds. Setting 2000 stores 20,000,000 ticks, and reading it back divides by
        /// 10,000 to give 2000 again. Zero and negative values throw InvalidDataException and leave
        /// the old timeout as it was.
        /// </summary>
        public long ConfigureTimeout
        {
            get
            {
                trace.TraceInformation("{0} get called.", MethodBase.GetCurrentMethod().Name);
                // Example: the starting 50,000,000 ticks read back as 5000 ms. The setter always
                // stores a whole number of milliseconds, so this division never drops a remainder.
                return myTimeout/10000;
            }
            set
            {
                trace.TraceInformation("{0} set called.", MethodBase.GetCurrentMethod().Name);
                if(value > 0)
                {
                    // Each request builds its TimeSpan from this field when it is sent. The new
                    // value therefore applies to the next request, not to one that is already
                    // waiting.
                    myTimeout = value * 10000;
                    // Prints the stored tick value, not the milliseconds, to the console as well
                    // as the trace. A value of 2000 prints 20000000.
                    System.Console.WriteLine("UserInterface timeout: " + myTimeout);
                    trace.TraceInformation("Information timeout: " + myTimeout);
                }
                else
                {
                    trace.TraceError("Information: Configure timeout does not allow negative ConfigureTimeout: " + value);
                    throw new System.IO.InvalidDataException("UserInterface: Configure timeout does not allow negative ConfigureTimeout");
                }
            }
        }

        /// <summary>
        /// Every test method below follows the same steps: check the state, build one request, send
        /// it and wait up to the timeout, reject a common reply, then read the status from data
        /// byte 0.
        /// </summary>
        public int TouchTestStart()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // The initialized check comes before the released check. Both come before any message
            // is built, so no request goes out on an object that is not ready.
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            // A new message object is built for each call, so no state carries over between
            // requests.
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            // TouchTestStart, TouchTestConfigurationRead, TouchTestResultRead and TouchTestStop
            // all send message id 9 to the same resource. They differ only in the first data byte:
            // 0, 5, 1 and 2, each followed by a zero byte.
            msg0.MessageId = 9;
            msg0 += (byte)0;
            msg0 += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            // Any failure from messaging, not just an expired wait, comes out as a
            // TimeoutException that names only the original exception type.
            try
            {
                // The TimeSpan(long) constructor takes ticks, so the stored tick value is passed
                // unchanged. With the starting value the wait is 5 seconds.
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                // The new exception carries only the type name of the original in its message and
                // does not attach it as an inner exception, so the original message and stack
                // trace are lost to the caller.
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            // The reply is traced before it is checked, so a rejected common reply still appears
            // in the trace.
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            // A common reply carries none of this service's data layout, so it has to be turned
            // away before any data byte is read. An authentication reply gets its own message;
            // every other common reply is reported as not supported.
            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            // Byte 0 of the reply data is the status. The value is returned as it stands and is
            // not checked here.
            int index0 = 0;
            // Reading byte 0 assumes the reply data is not empty. An empty data block makes the
            // indexer throw.
            int touchTestStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + touchTestStatus);
            // The status also goes to the console, in addition to the trace.
            System.Console.WriteLine("Response status: " + touchTestStatus);
            return touchTestStatus;
        }

        /// <summary>
        /// Fills Xmax and Ymax only when the status is 0 and there is exactly one sub block.
        /// Otherwise the TouchConf comes back with its default values.
        /// </summary>
        public TouchConf TouchTestConfigurationRead()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            msg0.MessageId = 9;
            // First data byte 5 selects this request among the message id 9 requests.
            msg0 += (byte)5;
            msg0 += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            // The status is returned inside nothing but the TouchConf. A nonzero status only shows
            // up as default Xmax and Ymax values.
            int touchTestConfStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + touchTestConfStatus);
            System.Console.WriteLine("Response status: " + touchTestConfStatus);
            index0++;
            // A single byte, so the count is in the range 0 to 255.
            int numberOfSubBlocks = response0.IsiData[index0];
            trace.TraceInformation("Number of SB's: " + numberOfSubBlocks);
            // Created before the condition is checked, so a TouchConf is always returned when no
            // exception is thrown.
            TouchConf touchConf = new TouchConf();
            if(touchTestConfStatus == 0 && numberOfSubBlocks == 1)
            {
                // Data layout: status at byte 0, sub block count at byte 1, Xmax at bytes 6 and 7,
                // Ymax at bytes 8 and 9. MsLsToWord takes the more significant byte first.
                index0 = index0 + 5;
                // A reply that passes the condition must hold at least 10 data bytes, because Ymax
                // reads bytes 8 and 9.
                touchConf.Xmax = HelperFunctions.MsLsToWord(response0.IsiData[index0], response0.IsiData[index0 + 1]);
                trace.TraceInformation("Touch Xmax: " + touchConf.Xmax);
                // These two steps move the offset from Xmax's first byte at 6 to Ymax's first byte
                // at 8.
                index0++;
                index0++;
                touchConf.Ymax = HelperFunctions.MsLsToWord(response0.IsiData[index0], response0.IsiData[index0 + 1]);
                trace.TraceInformation("Touch Ymax: " + touchConf.Ymax);
            }
            return touchConf;
        }

        /// <summary>
        /// responseStatus comes from data byte 0. The array length equals the sub block count in
        /// byte 1, so a count of 0 gives an empty array and not null.
        /// </summary>
        public TouchEvent[] TouchTestResultRead(out int responseStatus)
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            msg0.MessageId = 9;
            // First data byte 1 selects this request among the message id 9 requests.
            msg0 += (byte)1;
            msg0 += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            // The out parameter is assigned before any event is parsed, so it is set on every
            // normal return, including a reply with zero events.
            responseStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + responseStatus);
            System.Console.WriteLine("Response status: " + responseStatus);
            index0++;
            int numberOfSubBlocks = response0.IsiData[index0];
            trace.TraceInformation("Number of SB's (and events): " + numberOfSubBlocks);
            // Sized straight from the count byte, so it holds between 0 and 255 events.
            TouchEvent[] touchEvents = new TouchEvent[numberOfSubBlocks];
            for (int i = 0; i < numberOfSubBlocks; i++)
            {
                // Every slot gets its own TouchEvent before the parsing loop below writes its
                // fields.
                touchEvents[i] = new TouchEvent();
            }
            if (numberOfSubBlocks > 0)
            {
                // Each event takes 8 bytes, and the offset moves on by 3 from the last byte read.
                // First event: X at bytes 4 and 5, Y at 6 and 7, pressure at 8, state at 9. The
                // second event's X then starts at byte 12.
                for (int i = 0; i < numberOfSubBlocks; i++)
                {
                  // Worked trace for two events: the offset is 1 before the first pass and moves
                  // to 4. After the first state byte at 9 it moves to 12. The second state byte
                  // lands at 17, so that reply needs at least 18 data bytes.
                  index0 = index0 + 3;
                  touchEvents[i].Xcordinate = HelperFunctions.MsLsToWord(response0.IsiData[index0], response0.IsiData[index0 + 1]);
                  trace.TraceInformation("Event: " + i + " Xcordinate: " + touchEvents[i].Xcordinate);
                  index0++;
                  index0++;
                  touchEvents[i].Ycordinate = HelperFunctions.MsLsToWord(response0.IsiData[index0], response0.IsiData[index0 + 1]);
                  trace.TraceInformation("Event: " + i + " Ycordinate: " + touchEvents[i].Ycordinate);
                  index0++;
                  index0++;
                  // Pressure is a single raw byte in the range 0 to 255.
                  touchEvents[i].Pressure = response0.IsiData[index0];
                  trace.TraceInformation("Event: " + i + " Pressure: " + touchEvents[i].Pressure);
                  index0++;
                  // The state byte is cast straight to TouchStates. A value the enum does not name
                  // is kept as a bare number.
                  touchEvents[i].TouchState = (TouchEvent.TouchStates)response0.IsiData[index0];
                  trace.TraceInformation("Event: " + i + " TouchState: " + touchEvents[i].TouchState);
                }
            }
            return touchEvents;
        }

        public int TouchTestStop()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            msg0.MessageId = 9;
            // First data byte 2 selects this request among the message id 9 requests.
            msg0 += (byte)2;
            msg0 += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            int touchTestStopStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + touchTestStopStatus);
            System.Console.WriteLine("Response status: " + touchTestStopStatus);
            return touchTestStopStatus;
        }

        /// <summary>
        /// Only the low 8 bits of dispID and of the pattern are sent, so a dispID of 256 goes out
        /// as 0.
        /// </summary>
        public int DisplayTestPicture(int dispID, DisplayPattern pattern)
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            // Message id 2 carries two data bytes: the display id and then the pattern.
            msg0.MessageId = 2;
            // The cast keeps the low 8 bits in unchecked code. A dispID of -1, for example, goes
            // out as 255.
            msg0 += (byte)dispID;
            trace.TraceInformation("DisplayID: " + dispID);
            // The enum value is cast to a byte, and the enum's name is what gets traced on the
            // next line.
            msg0 += (byte)pattern;
            trace.TraceInformation("Test picture: " + pattern);
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            int displayTestStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + displayTestStatus);
            System.Console.WriteLine("Response status: " + displayTestStatus);
            return displayTestStatus;
        }

        public int KeypadTestStart()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            // KeypadTestStart, KeypadTestStop and KeypadResultRead all send message id 0. They
            // differ only in the first data byte: 15, 16 and 14, each followed by a zero byte.
            msg0.MessageId = 0;
            msg0 += (byte)15;
            msg0 += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            int keypadTestStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + keypadTestStatus);
            System.Console.WriteLine("Response status: " + keypadTestStatus);
            return keypadTestStatus;
        }

        public int KeypadTestStop()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            msg0.MessageId = 0;
            // First data byte 16 selects this request among the message id 0 requests.
            msg0 += (byte)16;
            msg0 += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            int keypadTestStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + keypadTestStatus);
            System.Console.WriteLine("Response status: " + keypadTestStatus);
            return keypadTestStatus;
        }

        /// <summary>
        /// ScanCode and State stay null unless the status is 0 and byte 1 reports exactly one sub
        /// block.
        /// </summary>
        public KeypadResult KeypadResultRead()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            msg0.MessageId = 0;
            // First data byte 14 selects this request among the message id 0 requests.
            msg0 += (byte)14;
            msg0 += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            // Starts with every field at its default, so KeypadResultStatus is the only field set
            // on every path.
            KeypadResult keypadResult = default(KeypadResult);
            keypadResult.KeypadResultStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + keypadResult.KeypadResultStatus);
            System.Console.WriteLine("Response status: " + keypadResult.KeypadResultStatus);
            index0++;
             // The sub block count is traced and compared straight from the reply data. It is
             // never stored in a local.
             trace.TraceInformation("Sub blocks in response: "+ response0.IsiData[index0]);            
            if(keypadResult.KeypadResultStatus == 0 && response0.IsiData[index0] == 1)
            {
                
                // Skips 4 bytes after the sub block count, which puts the number of scan codes at
                // byte 5.
                index0++;
                index0++;
                index0++;
                index0++;
                // A count of 0 here still leaves both arrays non-null but empty, unlike the case
                // where the condition above fails.
                int numberOfScanCodes = response0.IsiData[index0];
                trace.TraceInformation("Events in response: "+ numberOfScanCodes); 
                // ScanCode and State are given the same length, so index i in each refers to the
                // same event.
                keypadResult.ScanCode = new int[numberOfScanCodes];
                keypadResult.State = new KeypadState[numberOfScanCodes];
                // Each event takes 4 bytes: scan code at bytes 6 and 7, then state at 8 and 9 for
                // the first event. Only the low state byte, byte 9, is cast to KeypadState. The
                // second event starts at byte 10.
                for(int i = 0; i < numberOfScanCodes; i++)
                {
                    // A reply with n events must hold at least 6 + 4n data bytes. With 2 events
                    // the reads cover bytes 6 to 13, so 14 bytes are needed. Byte 8, the high
                    // state byte, is skipped.
                    index0++;                                                                        //scan code hi
                    keypadResult.ScanCode[i] = HelperFunctions.MsLsToWord(response0.IsiData[index0], response0.IsiData[index0 + 1]); //scan code
                    index0++;                                                                        //scan code lo
                    index0++;                                                                        //state hi
                    index0++; 
                    keypadResult.State[i] = (KeypadState)response0.IsiData[index0]; //state lo
                    trace.TraceInformation("Event: " + i + " Code: " + keypadResult.ScanCode[i]+ " State: " + keypadResult.State[i]);
                }
            }
            return keypadResult;
        }

        public int AllLedOff()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            // Mode byte 1 with all four channel bytes set to 0xFF, so every channel bit is set in
            // the off request.
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            // Message id 100 is shared with LedControlOff and LedControlOn. The first data byte
            // chooses between mode 1 and mode 2.
            msg0.MessageId = 100;
            msg0 += (byte)1;
            msg0 += (byte)0;
            msg0 += 0xFF;
            msg0 += 0xFF;
            msg0 += 0xFF;
            msg0 += 0xFF;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            int ledStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + ledStatus);
            System.Console.WriteLine("Response status: " + ledStatus);
            return ledStatus;
        }

        public int LedControlOff(uint channels)
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            msg0.MessageId = 100;
            // Mode 1 is followed by a zero byte. LedControlOn puts the intensity in that position
            // instead.
            msg0 += (byte)1;
            msg0 += (byte)0;
            // Channels are sent most significant byte first. For example, 0x00000005 goes out as
            // 00 00 00 05.
            msg0 += HelperFunctions.HiByteOfDWord(channels);
            msg0 += HelperFunctions.HMidByteOfDWord(channels);
            msg0 += HelperFunctions.LMidByteOfDWord(channels);
            msg0 += HelperFunctions.LoByteOfDWord(channels);
            // Traced in decimal here, while LedControlOn traces its channels in binary.
            trace.TraceInformation("Channels to put off: " + channels);
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            int ledStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + ledStatus);
            System.Console.WriteLine("Response status: " + ledStatus);
            return ledStatus;
        }

        public int LedControlOn(uint channels, int intensity)
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            // The raw value is traced before clamping, and the warnings below record any change.
            trace.TraceInformation("Intensity: " + intensity);
            // Clamped to the range 0 to 100 before Convert.ToByte, so the conversion cannot
            // overflow. A value of 150 is sent as 100 and -3 is sent as 0.
            if(intensity > 100)
            {
                trace.TraceWarning("Intensity set to 100, was over.");
                intensity = 100;
            }
            if (intensity < 0)
            {
                trace.TraceWarning("Intensity set to 0, was under.");
                intensity = 0;
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            msg0.MessageId = 100;
            // Mode byte 2 is the on request, followed by the intensity and then the same four
            // channel bytes used by LedControlOff.
            msg0 += (byte)2;
            // After clamping, the intensity is always in the range 0 to 100, so the byte sent is
            // the same number.
            msg0 += Convert.ToByte(intensity);
            msg0 += HelperFunctions.HiByteOfDWord(channels);
            msg0 += HelperFunctions.HMidByteOfDWord(channels);
            msg0 += HelperFunctions.LMidByteOfDWord(channels);
            msg0 += HelperFunctions.LoByteOfDWord(channels);
            // Convert.ToString with base 2 prints the channel mask in binary. Channels 5, for
            // example, is traced as "101".
            trace.TraceInformation("Channels: " + Convert.ToString(channels, 2));
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            int ledStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + ledStatus);
            System.Console.WriteLine("Response status: " + ledStatus);
            return ledStatus;
        }

        /// <summary>
        /// The channel arrays are only built when the status is 0. For any other status, LedChannel
        /// and LedChannelName stay null and LedChannelsAmount stays 0.
        /// </summary>
        public LedChannels LedConfRead()
        {
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            Nokia.Connectivity.Messaging.Messages.IsiMessage msg0 = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            msg0.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            // Message id 102 with two zero data bytes. This is the only request this class sends
            // with that id.
            msg0.MessageId = 102;
            msg0 += (byte)0;
            msg0 += (byte)0;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(msg0, true));
            Nokia.Connectivity.Messaging.Messages.IsiMessage response0;
            try
            {
                response0 = this.iChiMessaging.SendAndReceive(msg0, new System.TimeSpan(myTimeout));
            }
            catch (Exception e)
            {
                trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was: "+e.GetType());
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response0, false));

            if (HelperFunctions.IsThisCommonMsg(response0))
            {
                if(HelperFunctions.IsThisCommonAuthMsg(response0))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name +" requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new System.IO.InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int index0 = 0;
            int ledChannelConfStatus = response0.IsiData[index0];
            trace.TraceInformation("Response status: " + ledChannelConfStatus);
            System.Console.WriteLine("Response status: " + ledChannelConfStatus);
            // Status is set on every path. All other fields keep their defaults unless the status
            // is 0.
            LedChannels ledChannelConf = default(LedChannels);
            ledChannelConf.Status = ledChannelConfStatus;
            if(ledChannelConfStatus == 0)
            {
                // Moves to byte 1, the sub block count. The marker scan below therefore starts at
                // the count byte itself.
                index0++;
                int numberOfSubBlocks = response0.IsiData[index0];
                trace.TraceInformation("Sub block amount: " + numberOfSubBlocks);
                // Both arrays are sized from the count byte, and LedChannelsAmount repeats that
                // count. Index i in LedChannel and LedChannelName refers to the same channel.
                ledChannelConf.LedChannel = new UInt32[numberOfSubBlocks];
                ledChannelConf.LedChannelName = new string[numberOfSubBlocks];
                int lengthOfName = 0;
                ledChannelConf.LedChannelsAmount = numberOfSubBlocks;
                for (int i = 0; i < numberOfSubBlocks; i++)
                {
                    // Each sub block is located by scanning forward for a byte equal to 105, not
                    // by a fixed stride. Reaching the end of the data first throws
                    // InvalidDataException.
                    while (response0.IsiData[index0] != 105)
                    {
                        index0++;
                        // The end check comes after each increment, so the scan throws before it
                        // would index one past the data.
                        if(index0 == response0.IsiData.Length)
                        {
                            trace.TraceError("Sub block Amount OR SbID was not correct in response ISI message.");
                            throw new System.IO.InvalidDataException("Sub block Amount OR SbID was not correct in response ISI message.");
                        }
                    }
                    // The channel mask begins 4 bytes after the marker and is read most
                    // significant byte first.
                    index0++;
                    index0++;
                    index0++;
                    index0++;
                    // Worked trace: with the marker at byte 2, the mask is read from bytes 6 to 9.
                    ledChannelConf.LedChannel[i] = HelperFunctions.fourBytesToUInt32(response0.IsiData[index0], response0.IsiData[index0+1], response0.IsiData[index0+2], response0.IsiData[index0+3]);
                    // These steps move the offset past the four mask bytes to the name length
                    // byte. With a marker at 2, the length byte is at 10.
                    index0 = index0 + 3;
                    index0++;
                    // The length byte counts one more than the number of name bytes. A length of 6
                    // gives a 5-character name, and a length of 0 or 1 gives an empty name.
                    lengthOfName = response0.IsiData[index0];
                    lengthOfName--;
                    // The name bytes start right after the length byte. With a length byte at 10,
                    // the name starts at 11.
                    index0++;
                    if(lengthOfName > 0)
                    {
                        // lengthOfName came from one byte minus 1, so a name has at most 254
                        // chars.
                        char[] ledname = new char[lengthOfName];
                        for(int j = 0; j < lengthOfName; j++)
                        {
                          // Each byte becomes one char directly, so only single-byte codes map as
                          // expected.
                          ledname[j] = (char)response0.IsiData[index0++];
                        }
                        // The name is built from the collected chars only, with no terminator
                        // taken from the data.
                        ledChannelConf.LedChannelName[i] = new string(ledname);
                    }
                    else
                    {
                        trace.TraceWarning("Channel: "+ ledChannelConf.LedChannel[i]+ " name was empty.");
                        // An empty string is stored rather than leaving the slot null, so every
                        // channel has a non-null name after a successful read.
                        ledChannelConf.LedChannelName[i] = String.Empty;
                    }
                    // Steps past one more byte after the name. The scan for the next 105 marker
                    // starts from there.
                    index0++;
                    // Worked trace: a length byte of 6 at 10 gives name bytes 11 to 15. The extra
                    // step then moves to 17, where the next marker scan begins.
                    trace.TraceInformation("ID: " + i + " Channel: " + ledChannelConf.LedChannel[i]+" Name: " +ledChannelConf.LedChannelName[i]);
                }
            }
            return ledChannelConf;
        }
    }
}

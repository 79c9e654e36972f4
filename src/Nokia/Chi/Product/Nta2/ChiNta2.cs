/*
 * Keeps one shared ChiNta2 per connection id in a static, reference-counted registry. It turns an
 * NTA BlockSequence into a single ISI request, sends it over the connection's messaging channel,
 * and decodes the reply into a BlockResponse. CreateInstance hands out the shared object and
 * counts each caller, and Release decrements that count; messaging is torn down only when no
 * holder remains. Callers must call Initialize(IsiConverter) before sending, because both the
 * request path and the reply path convert subblocks through that converter. SendSequenceRequest
 * encodes and sends the request, then blocks in WaitForResults until a reply arrives or the
 * timeout expires.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.FuseAdaptation;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Threading;
using Nokia.RD.MessageAPI.SosTest;


namespace Nokia.Chi.Product.Nta2 {
    /// <summary>
    /// Sends NTA block sequences to the device and collects their results.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public class ChiNta2 : IChiNta2, IInitializable, IReleasable {
        #region Static section        
        
        /// <summary>
        /// Registry of shared instances, keyed by the connection's id. CreateInstance adds entries,
        /// and ReleaseInstance removes an entry when its count drops to zero or below. It is read
        /// and written only while ChiNta2InstancesFlagLock is held.
        /// </summary>
        private static readonly Dictionary<string, ChiNta2> ChiNta2Instances;
        /// <summary>
        /// Guards ChiNta2Instances and the ReferenceCount of every instance in it. Both users wait
        /// at most 5000 ms to take it.
        /// </summary>
        private static readonly object ChiNta2InstancesFlagLock;

        static ChiNta2() {
            ChiNta2InstancesFlagLock = new object();
            ChiNta2Instances = new Dictionary<string, ChiNta2>();
        }

        #endregion
        #region Instance section

        private readonly IChiConnection ChiConnection;
        private IChiFuseConnection ChiFuseConnection;

        /// <summary>
        /// Created lazily by InitializeMessaging. It is released and set to null once the last
        /// reference goes away.
        /// </summary>
        private IChiMessaging iChiMessaging;

        /// <summary>
        /// Once released is set it stays set: Initialize then throws ObjectDisposedException and
        /// Release returns at once. initialized lets repeated Initialize calls return early.
        /// </summary>
        private bool released;
        private bool initialized;
        /// <summary>
        /// Cached at construction so Release can find the registry entry. It is cleared to an empty
        /// string once the instance is released.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// Set only by Initialize(IsiConverter). SendSequenceRequest uses it through Block2Isi and
        /// WaitForResults through IsiSubblockToBlockrespose.
        /// </summary>
        private IsiConverter isiConverter;
        private MarvinTraceSource trace;

        /// <summary>
        /// Number of CreateInstance calls not yet matched by a Release. It is changed only under
        /// the registry lock.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Protected so that callers go through CreateInstance, which shares one object per
        /// connection id. The constructor only records the id and the connection and writes trace
        /// lines with the method name and the executing assembly's version.
        /// </summary>
        protected ChiNta2(IChiConnection ChiConnection) {
            if (ChiConnection == null) {
                throw new ArgumentNullException("ChiConnection");
            }
            this.connectionId = ChiConnection.GetConnectionId ();
            this.ChiConnection = ChiConnection;

            MethodBase currentMethod = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource (currentMethod.DeclaringType.Namespace);
            trace.TraceInformation ("{0} being initialized.", currentMethod.Name);
            trace.TraceInformation ("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>
        /// Gets the instance of ChiNta2 shared for the given connection, 
        /// creating it when needed. Implements the IChiNta2 interface.
        /// </summary>
        /// <param name="ChiConnection">Mandatory.</param>
        /// <returns>An IChiNta2 implementation.</returns>
        public static IChiNta2 CreateInstance(IChiConnection ChiConnection) {

            if (ChiConnection == null) {
                throw new ArgumentNullException("ChiConnection");
            }

            // Waits up to 5 seconds for the registry lock, then throws
            // SimultaneousResourceHandlingException instead of blocking indefinitely.
            if (!Monitor.TryEnter (ChiNta2InstancesFlagLock, 5000)) {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try {
                // A second call with the same connection id returns the same object. For example,
                // two calls for id A give one instance with ReferenceCount 2.
                if (!ChiNta2Instances.ContainsKey (ChiConnection.GetConnectionId ())) {
                    ChiNta2Instances[ChiConnection.GetConnectionId ()] = new ChiNta2 (ChiConnection);
                }
                ChiNta2Instances[ChiConnection.GetConnectionId ()].ReferenceCount++;
                return ChiNta2Instances[ChiConnection.GetConnectionId ()];
            } finally {
                Monitor.Exit (ChiNta2InstancesFlagLock);
            }
        }

        internal virtual void InitializeMessaging(IChiMessaging chiMessaging) {
            if (iChiMessaging == null) {
                // An injected messaging object takes precedence; otherwise one is built from the
                // connection. If its Initialize throws, the field is reset to null, so a later
                // call retries the whole setup instead of reusing a channel whose Initialize
                // failed.
                iChiMessaging = chiMessaging != null ? chiMessaging : ChiMessaging.CreateInstance (ChiConnection);
                try {
                    iChiMessaging.Initialize ();
                } catch {
                    iChiMessaging = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public void Initialize() {
            if (IsReleased()) {
                throw new ObjectDisposedException(ToString());
            }

            if (IsInitialized()) {
                return;
            }

            // Only a connection implementing IChiFuseConnection is accepted. Any other connection
            // throws WrongConnectionTypeException before messaging is created.
            ChiFuseConnection = ChiConnection as IChiFuseConnection;
            if (ChiFuseConnection == null) {
                throw new WrongConnectionTypeException(typeof(IChiFuseConnection).ToString());
            }
            InitializeMessaging(null);

            // Set last, so a failure in any step above leaves the object uninitialized and
            // Initialize can be called again.
            initialized = true;
        }

        public void Initialize(IsiConverter converter) {
            // The converter is assigned even when the inner Initialize returned early because the
            // object was already initialized, so a later call can replace it.
            this.Initialize();
            this.isiConverter = converter;
        }

        internal virtual bool IsReleased () {
            return released;
        }

        internal virtual bool IsInitialized () {
            return initialized;
        }

        protected virtual void Release(bool releasing) {
            if (IsReleased()) {
                return;
            }
            
            // Drops this holder's reference in the registry first; while other holders remain, the
            // method returns and the shared messaging stays open. Example: with ReferenceCount 2,
            // the first Release leaves 1 and returns; the second reaches 0, removes the entry and
            // releases messaging.
            ReleaseInstance (connectionId);
            if (ReferenceCount > 0) {
                return;
            }
            
            if (iChiMessaging != null) {
                iChiMessaging.Release ();
                iChiMessaging = null;
            }
            
            released = true;
            initialized = false;
            connectionId = string.Empty;
        }

        private static void ReleaseInstance (string connectionId) {
            if (!Monitor.TryEnter (ChiNta2InstancesFlagLock, 5000)) {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try {
                // An id missing from the registry is ignored and no count changes.
                if (ChiNta2Instances.ContainsKey (connectionId)) {
                    ChiNta2 chiNta2 = ChiNta2Instances[connectionId];
                    chiNta2.ReferenceCount--;
                    // Removing the entry at zero means the next CreateInstance for this id
                    // constructs a fresh instance rather than returning the released one.
                    if (chiNta2.ReferenceCount <= 0) {
                        ChiNta2Instances.Remove (connectionId);
                    }
                }
            } finally {
                Monitor.Exit (ChiNta2InstancesFlagLock);
            }
        }

        public void Release() {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sends given sequence to NTA device to execute. Return after NTA indicates 
        /// the sequences execution finished.
        ///</summary>        
        /// 
        /// <returns>result object</returns>
        public BlockResponse SendSequenceRequest(BlockSequence seq, TimeSpan timeSpan)
        {
            trace.TraceInformation ("{0} called.", MethodInfo.GetCurrentMethod ().Name);

            // Request header: the SosTest resource, message id 0x82, two fixed bytes, then the
            // sequence id split into a most-significant and a least-significant byte.
            IsiMessage isiRequest = new IsiMessage ();
            isiRequest.Resource = SosTestResource.ResourceId;
            isiRequest.MessageId = 0x82;
            isiRequest += 0x01;
            isiRequest += 0x00;
            isiRequest += HelperFunctions.MsOfWord ((ushort)seq.Id);
            isiRequest += HelperFunctions.LsOfWord ((ushort)seq.Id);

            // The item count sent to the device excludes commented items. It starts at the number
            // of items and drops by one for each HandleComment instrumentation part, so 5 items
            // with one commented item give 4.
            short conversions = (short)seq.Items.Count;

            foreach (BlockItem blockItem in seq.Items) {
                foreach (NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtension instrumentBlock in blockItem.InstrumentationParts) {
                        if (instrumentBlock.InstrumentExtentionType == NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType.HandleComment) {
                            conversions--;
                        }
                    }
            }

            isiRequest += HelperFunctions.MsOfWord (conversions);
            isiRequest += HelperFunctions.LsOfWord (conversions);

            // Items carrying a HandleComment part are skipped. Every other item's subblock is
            // converted by isiConverter, and its bytes are appended with += in sequence order.
            foreach (BlockItem blockItem in seq.Items) {
                bool notFound = true;

                foreach (NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtension instrumentBlock in blockItem.InstrumentationParts) {
                    if (instrumentBlock.InstrumentExtentionType == NtaBlockLibrary.InstrumentSubBlocks.InstrumentExtensionType.HandleComment) {
                        notFound = false;
                    }
                }

                if (notFound) {
                    byte[] bytes = isiConverter.Block2Isi (blockItem.SubBlock);
                    foreach (Byte sByte in bytes) {
                        isiRequest += sByte;
                    }
                }
            }
            Console.WriteLine("SendSequenceRequest: " + isiRequest);
            // Sends, then blocks in WaitForResults, so the caller gets either the decoded reply or
            // a TimeoutException.
            this.iChiMessaging.Send (isiRequest);
            return WaitForResults (timeSpan);
        }

        public BlockResponse WaitForResults(TimeSpan timeSpan) {
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);
            BlockResponse blockResponse = new BlockResponse();
            IsiMessage isiResponse = null;

            try {
                // Any exception from Wait, not only a timeout, is reported as a TimeoutException
                // whose message carries just the original exception's type name.
                isiResponse = iChiMessaging.Wait(timeSpan);
            } catch (Exception exception) {
                trace.TraceInformation("Timeout happened in method {0}", MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was:" + exception.GetType().ToString());
            }
            Console.WriteLine("WaitForResults: " + isiResponse);
            // Reply layout read here: byte 1 is the status, bytes 2-3 the sequence id, bytes 4-5
            // the number of subblocks, and subblocks start at index 6.
            byte[] isiData = isiResponse.IsiData;
            blockResponse.Status = isiData[1];
            Int16 Id = HelperFunctions.MsLsToWord (isiData[2], isiData[3]);
            blockResponse.Id = Id;
            Int16 ItemsInSequence = HelperFunctions.MsLsToWord (isiData[4], isiData[5]);
            int j = 6;

            Int16 SubBlockLength;
            for (short i = 0; i < ItemsInSequence; i++)
            {
                // Each subblock's length sits in its bytes 2-3, after a 2-byte id, and counts the
                // whole subblock including that header. So the copy starts at j, and j advances by
                // the full length. Example: a first subblock of length 12 occupies indexes 6-17,
                // and the next one starts at 18.
                SubBlockLength = HelperFunctions.MsLsToWord (isiData[j + 2], isiData[j + 3]);

                byte[] isiSubblock = new byte[SubBlockLength];

                for (int k = 0; k < SubBlockLength; k++)
                {
                    isiSubblock[k] = isiData[j + k];
                }

                // Decoding is left to the converter. Each result is wrapped in a new BlockItem and
                // added in reply order.
                ResponseSubBlock responseSubBlock = isiConverter.IsiSubblockToBlockrespose (isiSubblock);

                BlockItem blockItem = new BlockItem ();
                blockItem.SubBlock = responseSubBlock;

                blockResponse.Items.Add (blockItem);

                j += SubBlockLength;
            }
            return blockResponse;
        }
        #endregion
    }   
}

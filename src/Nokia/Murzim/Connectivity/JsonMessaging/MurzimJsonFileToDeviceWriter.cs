/*
 * Gives each connection id one shared writer, counted by references, that sends JSON-RPC requests
 * read from a text file to the device. CreateInstance returns the registered writer for the
 * connection and raises its count, under a static lock. Initialize checks that the connection is a
 * fuse connection and obtains and initializes the shared MurzimMessaging for that same connection.
 * SendJsonMessagesFromFileToDevice then sends each non-blank line of the file through
 * SendAndReceive. Release lowers the count, and only the last release frees the messaging object.
 * The calls must run in the order CreateInstance, Initialize, send, Release.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Nokia.Murzim.Connectivity.FuseAdaptation;
using Nokia.Murzim.Connectivity.ProtocolParsers.JsonRpc_20;
using Nokia.Murzim.Diagnostics;
using Newtonsoft.Json;

namespace Nokia.Murzim.Connectivity.JsonMessaging
{

    /// <summary>
    /// Provides implementation for interface IMurzimJsonFileToDeviceWriter.
    /// </summary>
    public class MurzimJsonFileToDeviceWriter : IMurzimJsonFileToDeviceWriter
    {
        /// <summary>
        /// Registry keyed by connection id, holding the one writer per id that every CreateInstance
        /// caller shares until its count falls to zero.
        /// </summary>
        private static readonly Dictionary<string, MurzimJsonFileToDeviceWriter> MurzimJsonFileToDeviceWriterInstances;

        /// <summary>
        /// Guards the registry and each instance's ReferenceCount; CreateInstance and
        /// ReleaseInstance take it with a 5-second TryEnter.
        /// </summary>
        private static readonly object MurzimJsonFileToDeviceWriterInstancesFlagLock;

        private readonly IMurzimConnection murzimConnection;

        /// <summary>
        /// Number of CreateInstance calls not yet matched by a Release; it is changed only while
        /// the instances lock is held.
        /// </summary>
        private int ReferenceCount { get; set; }


        /// <summary>
        /// Assigned in Initialize only to confirm the connection type; if the cast gives null,
        /// Initialize throws WrongConnectionTypeException.
        /// </summary>
        private IMurzimFuseConnection murzimFuseConnection;
        /// <summary>
        /// Messaging object shared per connection, obtained in Initialize and released when this
        /// writer's last reference is released.
        /// </summary>
        private IMurzimMessaging     murzimMessaging;

        private bool released;
        private bool initialized;

        /// <summary>
        /// Captured at construction so that Release can find this writer's registry entry; it is
        /// set to empty after the final release.
        /// </summary>
        private string connectionId;





        /// <summary>
        /// Creates the lock and the empty registry before the type is first used.
        /// </summary>
        static MurzimJsonFileToDeviceWriter()
        {
            MurzimJsonFileToDeviceWriterInstancesFlagLock = new object();

            MurzimJsonFileToDeviceWriterInstances = new Dictionary<string, MurzimJsonFileToDeviceWriter>();
        }

        #region Construction and initialization

        /// <summary>
        /// Creates the object's instance.
        /// </summary>
        /// <param name="murzimConnection">The connection used.</param>
        protected MurzimJsonFileToDeviceWriter(IMurzimConnection murzimConnection)
        {
            // The constructor is protected, so callers go through CreateInstance, which makes the
            // same null check before it gets here.
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            connectionId             = murzimConnection.GetConnectionId();
            this.murzimConnection = murzimConnection;
        }


        /// <summary>
        /// Gives an instance of the object.
        /// </summary>
        /// <param name="murzimConnection">The connection to use.</param>
        /// <returns>The object.</returns>
        public static IMurzimJsonFileToDeviceWriter CreateInstance(IMurzimConnection murzimConnection)
        {
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            // Grab lock of 5 seconds to ensure exlusive access to resources
            if (!Monitor.TryEnter(MurzimJsonFileToDeviceWriterInstancesFlagLock, 5000))
            {
                // If the lock is not obtained within 5000 ms, the call logs and throws instead of
                // waiting longer.
                Tracer<MurzimJsonFileToDeviceWriter>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": " + "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // The first caller for an id creates the writer, and later callers get the same
                // object; two calls with id "A" return one instance whose ReferenceCount is 2.
                if (!MurzimJsonFileToDeviceWriterInstances.ContainsKey(murzimConnection.GetConnectionId()))
                {
                    MurzimJsonFileToDeviceWriterInstances[murzimConnection.GetConnectionId()] = new MurzimJsonFileToDeviceWriter(murzimConnection);
                }

                MurzimJsonFileToDeviceWriterInstances[murzimConnection.GetConnectionId()].ReferenceCount += 1;

                return MurzimJsonFileToDeviceWriterInstances[murzimConnection.GetConnectionId()];
            }
            finally
            {
                // Release lock
                Monitor.Exit(MurzimJsonFileToDeviceWriterInstancesFlagLock);
            }
        }


        /// <summary>
        /// Initializes the object.
        /// </summary>
        public void Initialize()
        {
            // A writer is marked released only after its last reference goes, and after that
            // Initialize refuses to run.
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            // Repeated calls return early, so the messaging object is obtained and referenced only
            // once per writer.
            if (initialized)
            {
                return;
            }

            murzimFuseConnection = murzimConnection as IMurzimFuseConnection;
            if (murzimFuseConnection == null)
            {
                throw new WrongConnectionTypeException(typeof (IMurzimFuseConnection).ToString());
            }

            // This adds a reference in MurzimMessaging's own registry, which is paired with the
            // murzimMessaging.Release call in Release(bool).
            var messagingInstance = MurzimMessaging.CreateInstance(murzimConnection);
            murzimMessaging = messagingInstance;
            murzimMessaging.Initialize();

            // Set only after every step above succeeds, so a throw there leaves
            // SendJsonMessagesFromFileToDevice refusing to run.
            initialized = true;
        }


        #endregion




        /// <summary>
        /// Sends json messages from file to device.
        /// </summary>
        /// <param name="filePath">Json div file as input.</param>
        public void SendJsonMessagesFromFileToDevice(string filePath)
        {
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            // Sending needs Initialize first, because murzimMessaging is null until then.
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }
            // The whole file is read before anything is sent, so a missing file fails with nothing
            // sent. Each line must hold one complete JSON-RPC request, which is deserialized and
            // sent with a 5-second timeout. Its Id is overwritten by the messaging counter, its
            // reply is not kept, and an error reply or a receive failure throws and skips the
            // remaining lines.
            IList<string> jsonContentsList = ReadJsonMessagesFromFile(filePath);

            // Send messages from the file one by one with defined time out
            foreach (var json in jsonContentsList)
            {
                //convert string to json request in order to be able to send messages to device
                murzimMessaging.SendAndReceive(JsonConvert.DeserializeObject<JsonRpcRequest>(json), new TimeSpan(0,0,0,5));
            }
        }




        /// <summary>
        /// Reads json messages from the given file.
        /// </summary>
        protected IList<string> ReadJsonMessagesFromFile(String filePath)
        {
            // Fails with the path as the message before any reader is opened.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }

            IList<string> stringList = new List<string>();
            var file = new System.IO.StreamReader(filePath);
            // The finally block closes the reader even when ReadLine throws partway through the
            // file.
            try
            {
                String line = file.ReadLine();
                while (line != null)
                {
                    // Empty and whitespace-only lines are dropped, so blank separators between
                    // requests produce no sends.
                    if (!String.IsNullOrWhiteSpace(line))
                    {
                        stringList.Add(line);
                    }
                    line = file.ReadLine();
                }
            }
            finally
            {
                file.Close();
            }
            return stringList;
        }

        #region Disposal

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Release()
        {
            // Public entry point that releases managed resources and runs the shared-reference
            // logic in Release(bool).
            Release(true);
            // Take this object off the finalization queue to prevent finalization code
            // from executing a second time
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        /// <param name="releasing">Releasing right away or in finalizer.</param>
        protected virtual void Release(bool releasing)
        {
            // An already-released writer returns at once, so extra Release calls do not lower any
            // count.
            if (released)
            {
                return;
            }

            // Lowers the registered count first; with two holders, the first Release takes it from
            // 2 to 1 and returns at the next check, and the second takes it to 0, removes the
            // entry and goes on to free resources.
            ReleaseInstance(connectionId);

            // Other holders still use this instance, so nothing is freed yet.
            if (ReferenceCount > 0)
            {
                return;
            }

            // Only when releasing is true is the shared messaging object released, which lowers
            // its own reference count.
            if (releasing)
            {
                // Release managed resources

                if (murzimMessaging != null)
                {
                    murzimMessaging.Release();
                    murzimMessaging = null;
                }

            }

            // After this, Initialize and SendJsonMessagesFromFileToDevice throw
            // ObjectDisposedException.
            released = true;
            connectionId             = string.Empty;
        }

        /// <summary>
        /// Decrements the registered instance for the id while holding the lock and removes the
        /// entry at zero or below; an id that is not in the registry changes nothing.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            // Grab lock of 5 seconds to ensure exlusive access to resources
            if (!Monitor.TryEnter(MurzimJsonFileToDeviceWriterInstancesFlagLock, 5000))
            {
                // Gives up after 5000 ms without lowering the count, so the caller's Release
                // throws and the writer is not marked released.
                Tracer<MurzimJsonFileToDeviceWriter>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": " + "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                if (MurzimJsonFileToDeviceWriterInstances.ContainsKey(connectionId))
                {
                    var instance = MurzimJsonFileToDeviceWriterInstances[connectionId];

                    instance.ReferenceCount -= 1;
                    if (instance.ReferenceCount <= 0)
                    {
                        MurzimJsonFileToDeviceWriterInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                // Release lock
                Monitor.Exit(MurzimJsonFileToDeviceWriterInstancesFlagLock);
            }
        }

        #endregion
    }
}

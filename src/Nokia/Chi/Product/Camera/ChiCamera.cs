/*
 * Drives a device camera test service over ISI messaging. Each public operation builds a request
 * for the SOS test resource, sends it with the configured timeout and decodes the reply. Instances
 * are shared per connection id through a static dictionary that keeps a reference count, so
 * CreateInstance and then Initialize must run before any camera call. Only the Release that brings
 * the count back to zero frees the messaging object and marks the instance released. SnapPicture
 * triggers a capture and then calls FetchPicture, which gathers the image in parts and writes it
 * to a .jpg file. RunTest starts a test, and ReadTestResult decodes the result blocks.
 */
namespace Nokia.Chi.Product.Camera
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using Nokia.Chi.Connectivity;
    using Nokia.Chi.Connectivity.Messaging;
    using Nokia.Connectivity.Messaging.Messages;
    using Nokia.Marvin.Utilities;
    using Nokia.RD.MessageAPI.SosTest;

    /// <summary>
    /// Implementation of <see cref="IChiCamera"/> interface.
    /// </summary>
    public class ChiCamera : IChiCamera
    {
        /// <summary>
        /// A flag object for thread safe object initialization.
        /// </summary>
        private static readonly object ChiCameraInstancesFlagLock = new object();

        /// <summary>
        /// A static container that is shared by all the property classes operating through one connection.
        /// </summary>
        private static readonly Dictionary<string, ChiCamera> ChiCameraInstances = new Dictionary<string,ChiCamera>();

        /// <summary>
        /// A container for the ChiConnection.
        /// </summary>
        private readonly IChiConnection ChiConn;
        
        /// <summary>
        /// A container for the ChiMessaging.
        /// </summary>
        private IChiMessaging iChiMessaging;

        /// <summary>
        /// A container for restricting multiple releasings.
        /// </summary>
        private bool released = false;

        /// <summary>
        /// A container for restricting multiple initializations.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// A container for the connection identity.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// Defines the trace source for this class.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// The messaging timeout in ticks.
        /// </summary>
        private long myTimeout = 50000000L;

        /// <summary>
        /// Gets chiConnection used in this operation.
        /// </summary>
        public IChiConnection ChiConnection
        {
            get
            {
                // A later CreateInstance with a different connection object but the same id gets
                // back this instance. So this returns the connection that was first registered for
                // the id.
                return this.ChiConn;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ChiCamera class.
        /// </summary>
        /// <param name="chiConnection">A base class for chi connections.</param>
        protected ChiCamera(IChiConnection chiConnection)
        {
            // The null check comes first because GetConnectionId is called on the argument right
            // after it.
            if (chiConnection == null)
            {
                throw new ArgumentNullException("chiConnection");
            }

            // The id is kept so that Release can find this instance's entry in the shared
            // dictionary. The final Release clears it to an empty string together with the flags.
            this.connectionId = chiConnection.GetConnectionId();

            this.ChiConn = chiConnection;

            // Create base trace source.
            MethodBase method = MethodBase.GetCurrentMethod();
            // The trace source is named after the namespace of the declaring type, not after the
            // class itself.
            this.trace = new MarvinTraceSource(method.DeclaringType.Namespace);

            // Trace that instance is being initialized.
            this.trace.TraceInformation("{0} being initialized.", method.Name);

            // Trace library version.
            this.trace.TraceInformation(
                "Version of {0}.dll is {1}.",
                Assembly.GetExecutingAssembly().GetName().Name,
                Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>
        /// Gets or sets the ChiCamera instance's reference count
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Create a new ChiCamera instance or return an existing one with the same connection.
        /// </summary>
        /// <param name="chiConnection">A connection between the CHI library and the Product API.</param>
        /// <returns>An ChiCamera instance.</returns>
        public static IChiCamera CreateInstance(IChiConnection chiConnection)
        {
            // The argument is checked before the lock is taken, so a null argument fails at once
            // without contending for the shared dictionary.
            if (chiConnection == null)
            {
                throw new ArgumentNullException("chiConnection");
            }

            // This lock is shared with ReleaseInstance and guards the static dictionary and the
            // reference counts stored in its instances. If the lock cannot be taken within 5000
            // milliseconds, the call gives up with SimultaneousResourceHandlingException instead
            // of blocking.
            if (!Monitor.TryEnter(ChiCameraInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // GetConnectionId is called several times here, so it must return the same string
                // on each call for the lookup, the increment and the return to reach one entry. A
                // new instance is built only for an id that is not yet registered.
                if (!ChiCameraInstances.ContainsKey(chiConnection.GetConnectionId()))
                {
                    // The constructor is protected, so this factory is the way outside code
                    // obtains an instance.
                    ChiCameraInstances[chiConnection.GetConnectionId()] = new ChiCamera(chiConnection);
                }

                // Each call adds one reference, whether or not it created the entry. Example: two
                // calls with the same id return one object with a count of 2, and two Release
                // calls are needed before its messaging is freed.
                ChiCameraInstances[chiConnection.GetConnectionId()].ReferenceCount += 1;

                return ChiCameraInstances[chiConnection.GetConnectionId()];
            }
            finally
            {
                // Exit runs in finally, so the lock is returned even when the constructor throws
                // inside the try.
                Monitor.Exit(ChiCameraInstancesFlagLock);
            }
        }

        /// <summary>
        /// Initializes the messaging, if it is not already set.
        /// </summary>
        /// <param name="chiMessaging">An optional parameter, for using an inherited Messaging.</param>
        internal virtual void InitializeMessaging(IChiMessaging chiMessaging)
        {
            // Messaging is set up only once per instance. A second call while the field is set
            // does nothing, even if a different chiMessaging is passed.
            if (this.iChiMessaging == null)
            {
                // A messaging object supplied by the caller is used as given. With null, a new one
                // is created for this instance's connection.
                if (chiMessaging != null)
                {
                    this.iChiMessaging = chiMessaging;
                }
                else
                {
                    this.iChiMessaging = ChiMessaging.CreateInstance(this.ChiConnection);
                }  

                // If Initialize throws, the field is reset to null before the exception is
                // rethrown. A later call then starts again with a new messaging object instead of
                // keeping the one that failed.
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
        /// This method is called to initialize this API.
        /// </summary>
        public void Initialize()
        {
            // A released instance cannot be initialized again. A new CreateInstance for the same
            // id builds a fresh ChiCamera, because the old entry has left the dictionary.
            if (released)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            // Repeated calls, for example from several holders of the same shared instance, return
            // here without touching messaging.
            if (initialized)
            {
                return;
            }

            // Passing null makes InitializeMessaging create its own messaging object. The
            // initialized flag is set only after that succeeds, so a failed Initialize can be
            // retried.
            this.InitializeMessaging(null);

            this.initialized = true;
        }

        /// <summary>
        /// Method for checking method SnapPicture() readiness.
        /// </summary>
        /// <returns>A boolean value for readiness.</returns>
        internal virtual bool IsReleased()
        {
            // Release and each camera operation read this before doing any work.
            return this.released;
        }

        /// <summary>
        /// Method for checking method SnapPicture() readiness.
        /// </summary>
        /// <returns>A boolean value for readiness.</returns>
        internal virtual bool IsInitialized()
        {
            // True from a successful Initialize until the final Release, which clears it.
            return this.initialized;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="releasing">True, when destructor was not called.</param>
        protected virtual void Release(bool releasing)
        {
            // A Release on an instance that is already released returns here without touching the
            // shared reference count.
            if (IsReleased())
            {
                return;
            }

            // Takes one reference away under the shared lock. When the count reaches zero, the
            // dictionary entry is removed as well.
            ReleaseInstance(this.connectionId);

            // Other holders still use this instance, so messaging stays open. Example: a count of
            // 2 becomes 1 and the method returns here; the next release takes it to 0 and
            // continues below.
            if (ReferenceCount > 0)
            {
                return;
            }

            // Only the last release reaches this point. Messaging is released and dropped, and
            // both flags are set, so Initialize and every camera call refuse to run from now on.
            if (this.iChiMessaging != null)
            {
                this.iChiMessaging.Release();
                this.iChiMessaging = null;
            }
            this.released = true;
            this.initialized = false;
            this.connectionId = string.Empty;
        }

        /// <summary>
        /// Release ChiCamera instance
        /// </summary>
        /// <param name="connectionId">A connectionId to identify the correct instance.</param>
        private static void ReleaseInstance(string connectionId)
        {
            // This uses the same 5000 millisecond lock attempt as CreateInstance, so Release can
            // also throw SimultaneousResourceHandlingException while the dictionary stays busy.
            if (!Monitor.TryEnter(ChiCameraInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // An id that is not in the dictionary is ignored, and no count changes.
                if (ChiCameraInstances.ContainsKey(connectionId))
                {
                    var instance = ChiCameraInstances[connectionId];
                    instance.ReferenceCount -= 1;

                    // The entry is removed at zero or below, so the next CreateInstance for this
                    // id builds a new ChiCamera instead of returning the finished one.
                    if (instance.ReferenceCount <= 0)
                    {
                        ChiCameraInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                // The lock is released in finally, so an exception inside the block cannot leave
                // it held.
                Monitor.Exit(ChiCameraInstancesFlagLock);
            }
        }

        /// <summary>
        /// This method is called to release this API.
        /// Free up the resources.
        /// SuppressFinalize is careld to say that release is already called.
        /// The framework will not call the destructor if called once..
        /// </summary>
        public void Release()
        {
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Each public Release takes away exactly one reference. Messaging is freed only by the
            // call that brings the count to zero.
            this.Release(true);
            // SuppressFinalize runs on every call, even when other references keep the instance
            // alive.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets or sets the timeout for failing if no response has received.
        /// </summary>
        public long ConfigureTimeout
        {
            get
            {
                this.trace.TraceInformation("{0} get called.", MethodBase.GetCurrentMethod().Name);
                
                // The timeout is stored in ticks, 10,000 per millisecond, and reported in
                // milliseconds. The default of 50,000,000 ticks reads as 5000, which is five
                // seconds.
                return (this.myTimeout / 10000);
            }

            set
            {
                this.trace.TraceInformation("{0} set called.", MethodBase.GetCurrentMethod().Name);

                // Zero is rejected along with negative values, because only values above zero
                // pass. Example: 3000 milliseconds becomes 30,000,000 ticks, which SendAndReceive
                // and Wait receive as a TimeSpan of three seconds.
                if (value > 0)
                {
                    this.trace.TraceInformation("Camera ConfigureTimeout: " + value);
                    this.myTimeout = value * 10000;
                    // The console line shows the stored value in ticks, not milliseconds.
                    Console.WriteLine("Camera timeout: " + this.myTimeout);
                }
                else
                {
                    this.trace.TraceError("Camera ConfigureTimeout was negative => Not allowed: " + value);
                    // The exception raised is InvalidDataException from System.IO, not an argument
                    // exception.
                    throw new System.IO.InvalidDataException("Camera: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// This method is used to Snap a Picture.
        /// </summary>
        /// <param name="cameraId">ID for selection of Front/Back cam</param>
        /// <param name="flash">Flashing enabled or not</param>
        /// <param name="filePath">Image file directory</param>
        /// <param name="fileName">Image file name</param>
        /// <returns>Image file lenght</returns>
        public long SnapPicture(int cameraId, bool flash, string filePath, string fileName)
        {
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // Initialize must have run first. Release clears the initialized flag, so a released
            // instance also fails this check with InvalidOperationException.
            if (!IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            // The request goes to the SOS test resource with message id 0x13. Each += then adds
            // the next payload item, in the order written below.
            IsiMessage isiRequest = new IsiMessage();

            // resource will be SOS test client.
            isiRequest.Resource = SosTestResource.ResourceId;
            // Message id is SOS_TEST_REQ
            isiRequest.MessageId = 0x13;
            // Add transaction id.
            isiRequest += 0x0026;

            // The value added here is the number of sub-blocks that follow: 1 for the camera block
            // alone, or 2 when the flash block is appended after it.
            if (flash)
            {
                // flash active =>+1.
                this.trace.TraceInformation("Flash sub added to SB amount: " + flash);
                isiRequest += 0x02;
            }
            else
            {
                // no flash => 1.
                this.trace.TraceInformation("No flash SB: " + flash);
                isiRequest += 0x01;
            }

            // The camera block is four bytes, matching its length field: the block id 0xFA, the
            // length 4, the camera id and a reserved zero. The byte cast keeps only the low byte
            // of cameraId, so 257 is sent as 1.
            this.trace.TraceInformation("TS_SB_CAMERA added to request.");

            // Add TS_CAMERA.
            isiRequest += 0xFA;
       
            // TS_CAMERA sub blocks four bytes long.
            isiRequest += 0x04;

            // Add TS_CAMERA_CAMERAID to byte array.
            isiRequest += (byte)cameraId;

            // Add Reserved.
            isiRequest += 0x00;

            // The flash block, also four bytes, follows the camera block only when flash is true.
            // This is why the count written above is 2 in that case.
            if (flash)
            {
                this.trace.TraceInformation("TS_SB_CAMERAFLASH added to request.");
                
                // Add TS_CAMERA_FLASH to byte array.
                isiRequest += 0xF7;
                // TS_CAMERA_FLASH sub blocks four bytes long.
                isiRequest += 0x04;
                // Add TS_CAMERA_FLASH_MODE to byte array..
                isiRequest += 0x01;
                isiRequest += 0x00;
            }

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiRequest, true));

            IsiMessage isiResponse;
            try
            {

                // SendAndReceive waits up to the configured timeout for the reply. The stored tick
                // count goes straight into the TimeSpan constructor, which takes ticks.
                isiResponse = this.iChiMessaging.SendAndReceive(
                isiRequest,
                new TimeSpan(this.myTimeout));
            }
            catch(Exception e)
            {
                this.trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                // Any exception from messaging, not only a timeout, becomes a TimeoutException.
                // Only the original type name is kept in the text, so the original message and
                // stack trace are not carried along.
                throw new TimeoutException("Exception from messaging was:" + e.GetType().ToString());
 
            }

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            // A common message in reply means the device did not carry out the request. An
            // authentication reply is told apart from a reply for an unsupported service, and both
            // end in InvalidDataException.
            if (HelperFunctions.IsThisCommonMsg(isiResponse) == true)
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse) == true)
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }

                this.trace.TraceError("This Service: {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            this.trace.TraceInformation("Caling FetchPicture, to created the response. ");
            // The capture reply is not read any further. The picture is collected with a separate
            // request, and the value returned is the size of the saved file in bytes.
            return this.FetchPicture(filePath, fileName);
        }

        /// <summary>
        /// This method is used to Fetch a Picture from device
        /// </summary>
        /// <param name="filePath">Image file directory</param>
        /// <param name="fileName">Image file name</param>
        /// <returns>Image file lenght</returns>
        public long FetchPicture(string filePath, string fileName)
        {
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // FetchPicture is public, so it can also be called on its own, without SnapPicture.
            // Its preconditions are the same.
            if (!IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            // The fetch request carries the transaction value 0x2C followed by a single zero byte
            // and no sub-blocks.
            IsiMessage isiRequest = new IsiMessage();

            // resource will be SOS test client.
            isiRequest.Resource = SosTestResource.ResourceId;
            // Message id is SOS_TEST_REQ
            isiRequest.MessageId = 0x13;
            // Add transaction id.
            isiRequest += 0x2C;

            //Add SB_ID_PIC_WITH_SUBBLOCKS
            isiRequest += 0x0;

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiRequest, true));

            IsiMessage isiResponse;
            try
            {
                // The first image part arrives as the reply to this request. Later parts arrive on
                // their own and are collected with Wait in the loop below.
                isiResponse = this.iChiMessaging.SendAndReceive(
                isiRequest,
                new TimeSpan(this.myTimeout));
            }
            catch(Exception e)
            {
                this.trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was:"+ e.GetType());
            }

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            // Common replies are handled the same way as in SnapPicture.
            if(HelperFunctions.IsThisCommonMsg(isiResponse) == true)
            {
                if(HelperFunctions.IsThisCommonAuthMsg(isiResponse) == true)
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }

                this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");

            }

            // totalLenth counts the image bytes received so far. It also serves as the start
            // address the next part must report.
            int totalLenth = 0;
            int transferedLenth = 0;
            int resp_data_lenth = 0;
            int receivedParts = 0;
            // Each part is kept as its own array, because the final size is known only after the
            // last part has arrived.
            List<byte[]> ImageOnByteLists = new List<byte[]>();
            byte[] res_data;
            // FirstTime records that isiResponse already holds the first part, so the first pass
            // must not call Wait.
            bool FirstTime = true;

            try
            {
                // The loop always handles at least the first part. It ends after the part whose
                // byte 6 equals 0x0f; any other value there makes it wait for another part.
                do
                {
                    // From the second part on, each response is awaited with the same timeout. A
                    // part that does not continue where the previous part ended makes the whole
                    // fetch fail.
                    if (!FirstTime)
                    {
                        this.trace.TraceInformation("First time, to get the first response.");
                        isiResponse = this.iChiMessaging.Wait(new TimeSpan(this.myTimeout));
                        HelperFunctions.IsiMsgtoConsole(isiResponse, false);
                        // Bytes 10..13 hold the starting address of this part, which must equal
                        // the amount received so far. For example, parts of 1000 bytes start at
                        // addresses 0, 1000 and 2000.
                        resp_data_lenth = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[10], isiResponse.IsiData[11], isiResponse.IsiData[12], isiResponse.IsiData[13]);

                        if (resp_data_lenth != totalLenth)
                        {
                            this.trace.TraceError("Camera: Some of image data was not received. Received data amount: " + totalLenth + " Starting address: " + resp_data_lenth);
                            throw new InvalidDataException("Camera: Some of image data was not received. Received data amount: " + totalLenth + " Starting address: " + resp_data_lenth);
                        }
                    }

                    FirstTime = false;

                    // Bytes 8 and 9 hold this part's data length, and the data itself starts at
                    // byte 14. Example: a part reporting 1000 bytes copies IsiData[14] through
                    // IsiData[1013] and raises totalLenth by 1000.
                    transferedLenth = HelperFunctions.MsLsToWord(isiResponse.IsiData[8], isiResponse.IsiData[9]);
                    this.trace.TraceInformation("Image data lenght in this response received: " + transferedLenth);

                    totalLenth += transferedLenth;
                    this.trace.TraceInformation("Total Image data lenght for now: " + totalLenth);

                    res_data = new byte[transferedLenth];
                    Buffer.BlockCopy(isiResponse.IsiData, 14, res_data, 0, transferedLenth);
                    this.trace.TraceInformation("Block copy done for this response part.");
                    ImageOnByteLists.Add(res_data);
                    // receivedParts counts the list entries and bounds the copy loop below.
                    receivedParts++;

                } while (isiResponse.IsiData[6] != 0x0f);
            }
            catch (Exception e)
            {
                this.trace.TraceError("Camera: Exception with in receiving loop: " + e.Message);
                // Every failure in the loop, including the start address check and reads past the
                // end of a short response, is rethrown as a plain Exception that carries only the
                // message. Callers therefore cannot catch InvalidDataException from here by its
                // type.
                throw new Exception(e.Message);
            }

            byte[] OneBigImage;
            // The buffer is sized from the summed part lengths, so the parts fill it exactly.
            OneBigImage = new byte[totalLenth];
            int addressToCopy = 0;
            this.trace.TraceInformation("Camera: Copy image to byte table.");
            // Each part is copied right after the previous one, and addressToCopy is the running
            // sum of the earlier part lengths. Example: parts of 1000, 1000 and 500 bytes land at
            // offsets 0, 1000 and 2000 in a 2500 byte image.
            for (int i = 0; i < receivedParts; i++)
            {
                if (i == 0)
                {
                    ImageOnByteLists[i].CopyTo(OneBigImage, 0);
                }
                else
                {
                    addressToCopy += ImageOnByteLists[i-1].Length;
                    ImageOnByteLists[i].CopyTo(OneBigImage, addressToCopy);
                }
            }

            string newPath = filePath;
            this.trace.TraceInformation("Camera Directory: " + newPath);

            // The .jpg extension is always appended, so fileName is given without it. filePath is
            // used as given and must name an existing directory for File.Create to succeed.
            string fullPath = Path.Combine(newPath, fileName + ".jpg");
            this.trace.TraceInformation("Camera file: " + fullPath);

            try
            {
                // An existing file with the same name is left untouched, and the new image is
                // refused with an exception rather than passed off as saved.
                if (!File.Exists(fullPath))
                {
                    using (FileStream fs = File.Create(fullPath))
                    {
                        this.trace.TraceInformation("Image file created.");

                        // Bytes are written one at a time through the FileStream. The using block
                        // closes the file before its length is read back below.
                        foreach (byte b in OneBigImage)
                        {
                            fs.WriteByte(b);
                        }
                    }
                }
                else
                {
                    throw new IOException("Camera: image file already exists: " + fullPath);
                }
            }
            catch(Exception e)
            {
                this.trace.TraceError("Exception in image file handling.");
                // As in the receiving loop, the error is rethrown as a plain Exception with only
                // its message. Its type, such as IOException for a file that already exists, is
                // lost.
                throw new Exception(e.Message);
            }

            //Lets return the lenght of the image file.
            FileInfo fileInfo = new FileInfo(fullPath);
            // The length is read back from the file system, so it equals totalLenth once every
            // byte has been written.
            return fileInfo.Length;          
        }

        /// <summary>
        /// This method is used to Run the camera test.
        /// </summary>
        /// <param name="cameraId">ID for selection of Front/Back cam</param>
        /// <param name="cameraConfig">Configuration of Camera test</param>
        /// <returns>Test result</returns>
        public int RunTest(int cameraId, int cameraConfig)
        {
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // The checks are the same as in SnapPicture.
            if (!IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            // RunTest sends the same transaction value 0x0026 as SnapPicture. With cameraConfig 0,
            // the request is byte for byte the one SnapPicture sends without flash.
            IsiMessage isiRequest = new IsiMessage();

            // resource will be SOS test client.
            isiRequest.Resource = SosTestResource.ResourceId;
            // Message id is SOS_TEST_REQ
            isiRequest.MessageId = 0x13;
            // Add transaction id.
            isiRequest += 0x0026;

            // lenthOfTargets is the sub-block count written next: 1 for the camera block, or 2
            // when a non-zero cameraConfig adds the test configuration block. A configuration
            // value of 0 therefore cannot be sent, and 0 means no configuration.
            int lenthOfTargets=1;

            // Check if user has defined some test configuration
            if (cameraConfig!=0)
            {
                this.trace.TraceInformation("TS_SB_CAMERA_TEST_CONFIG SubBlock will be added.");
                lenthOfTargets++;
            }

            // Add TS_SB_CAMERA
            isiRequest += (byte)lenthOfTargets;
       
            // Add TS_CAMERA_CAMERAID to byte array.
            isiRequest += 0xFA;

            // TS_CAMERA sub blocks four bytes long.
            isiRequest += 0x04;

            // Add Cam ID to byte array.
            isiRequest += (byte)cameraId;

            // Add Reserved.
            isiRequest += 0x00;

            // Check if user has defined some test configuration
            if (cameraConfig != 0)
            {
                // The configuration block is eight bytes, matching its length field: id 0x67,
                // length 8, config id 1, item count 1, the two bytes of the value and two padding
                // bytes.
                this.trace.TraceInformation("TS_SB_CAMERA_TEST_CONFIG SubBlock added.");
                
                // Add TS_SB_CAMERA_TEST_CONFIG to byte array.
                isiRequest += 0x67;
                // TS_SB_CAMERA_TEST_CONFIG sub blocks four bytes long.
                isiRequest += 0x08;
                // Add TS_CAMERA_TEST_CONFIG_TEST_CONFIG_ID to byte array.
                isiRequest += 0x01;

                // Add TS_CAMERA_TEST_CONFIG_TEST_DATA_ITEM_COUNT
                isiRequest += 0x01;
                // Add TS_CAMERA_TEST_CONFIG_TEST_DATA to byte array in right byte order.
                isiRequest += HelperFunctions.MsOfWord((Int16)(cameraConfig));
                // The Int16 cast cuts cameraConfig to 16 bits before it is split, so only its low
                // 16 bits reach the device. For example, 0x12345 is sent as 0x2345.
                isiRequest += HelperFunctions.LsOfWord((Int16)(cameraConfig));

                // Add padding
                isiRequest += 0x00;
                isiRequest += 0x00;
            }

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiRequest, true));

            IsiMessage isiResponse;
            try
            {

                isiResponse = this.iChiMessaging.SendAndReceive(
                isiRequest,
                new TimeSpan(this.myTimeout));
            }
            catch(Exception e)
            {
                this.trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was:"+ e.GetType());
 
            }

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse) == true)
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse) == true)
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }

                this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            int bytePointer = 0;
            
            bytePointer = 0;
            // The result is only the first data byte of the reply, and the rest of the reply is
            // not decoded. Measurements are obtained separately through ReadTestResult.
            int responseStatus = (int)isiResponse.IsiData[bytePointer];
            this.trace.TraceInformation("Response status: " + responseStatus);
            // The status goes to the console as well as to the trace.
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }

        /// <summary>
        /// This method is used to Read Camera run test results.
        /// </summary>
        /// <param name="cameraId">ID for selection of Front/Back cam</param>
        /// <returns>Test result</returns>
        public CameraResult ReadTestResult(int cameraId)
        {
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // The checks are the same as in SnapPicture.
            if (!IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            // The request carries transaction value 0x2D and one zero byte, with no sub-blocks.
            IsiMessage isiRequest = new IsiMessage();

            // resource will be SOS test client.
            isiRequest.Resource = SosTestResource.ResourceId;
            // Message id is SOS_TEST_REQ
            isiRequest.MessageId = 0x13;
            // Add transaction id.
            isiRequest += 0x2D;

            //Add SB_ID_NONE
            isiRequest += 0x0;

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiRequest, true));

            IsiMessage isiResponse;
            try
            {
                isiResponse = this.iChiMessaging.SendAndReceive(
                isiRequest,
                new TimeSpan(this.myTimeout));
            }
            catch(Exception e)
            {
                this.trace.TraceInformation("Timeout happened in method {0}", MethodBase.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was:"+ e.GetType());
            }

            this.trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            if (HelperFunctions.IsThisCommonMsg(isiResponse) == true)
            {
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse) == true)
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }

                this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new InvalidDataException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            // bytePointer always points at the last byte already consumed, so each field is read
            // after stepping the pointer forward by one. After a four byte read, the pointer moves
            // on by three so that it rests on that field's last byte.
            int bytePointer = 0;
            CameraResult analyzedResult = new CameraResult();
            // Byte 0 holds the test status, and byte 1 holds the number of main result blocks.
            analyzedResult.TestResultStatus = (int)isiResponse.IsiData[bytePointer];

            // 1 = "TS_CAMERA_TEST_RESULT"
            bytePointer++;

            int cameraTestResultSbCount = isiResponse.IsiData[bytePointer];
            this.trace.TraceInformation("Number of the main sub blocks in response msg: " + cameraTestResultSbCount);

            // Blocks are decoded only when the status is 0 and at least one main block is present.
            // Otherwise only the status is set, and the other fields keep CameraResult's defaults.
            // Only the first main block is decoded, even when the count is larger.
            if ((cameraTestResultSbCount > 0) && (analyzedResult.TestResultStatus == 0))
            {
                // The main block starts at byte 2 and must carry the id 0x0D; any other id stops
                // decoding with InvalidDataException.
                bytePointer++;
                //Check the SBID to be TS_CAMERA_TEST_RESULT
                if (0x0D != (int)isiResponse.IsiData[bytePointer])
                {
                    this.trace.TraceError("Test result SB was not TS_CAMERA_TEST_RESULT! It was: " + isiResponse.IsiData[bytePointer]);
                    throw new System.IO.InvalidDataException("Test result SB was not TS_CAMERA_TEST_RESULT");
                }

                // Move pointer by SbID and reserved.
                bytePointer++;
                // These two steps pass the id and the reserved byte, so the camera id is read from
                // byte 4 and the sub-block count from byte 5.
                bytePointer++;

                // Check the cam ID.
                analyzedResult.CameraId = (int)isiResponse.IsiData[bytePointer];
                bytePointer++;

                // Check the sub blocks included in cam test result.
                int cameraTestResultSbCountSub = isiResponse.IsiData[bytePointer];
                this.trace.TraceInformation("Number of the sub blocks in response msg: " + cameraTestResultSbCountSub);

                // Each case reads one sub-block and lowers the count, so the loop runs as many
                // times as byte 5 says unless an unknown id ends it. A response shorter than the
                // blocks it announces throws IndexOutOfRangeException from the array reads.
                while (cameraTestResultSbCountSub > 0)
                {
                    //Check the sub block ID to be match for the camID.
                    this.trace.TraceInformation("Sub block number: " + cameraTestResultSbCountSub + " under reading.");
                    bytePointer++;
                    // This step lands on the next sub-block id, the byte after the previous
                    // block's last byte. The byte is cast to CameraResultSbId; values the enum
                    // does not list still convert and reach the default case.
                    CameraResultSbId curSbId = (CameraResultSbId)(int)isiResponse.IsiData[bytePointer];
                    this.trace.TraceInformation("Sub block ID: " + curSbId + " under reading.");
                    switch (curSbId)
                    {

                        case CameraResultSbId.CamTestResBayer:
                            this.trace.TraceInformation("Sub block ID: CameraResultSbId.CamTestResBayer.");
                            // Move pointer from SB lenth, SB sub lenth and SB PADDING.
                            bytePointer++;
                            bytePointer++;
                            // The Bayer block has a four byte header, made of the id and the three
                            // bytes skipped here, followed by 19 four byte values: 80 bytes in
                            // all. Example: with the id at byte 6, the values occupy bytes 10 to
                            // 85 and the next id is at byte 86.
                            bytePointer++;

                            bytePointer++;
                            // fourBytesToInt32 receives the four bytes in message order, starting
                            // with the lowest index.
                            analyzedResult.TotalPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.TotalPixels: " + analyzedResult.TotalPixels);

                            bytePointer++;
                            analyzedResult.Vignetting = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.Vignetting: " + analyzedResult.Vignetting);

                            bytePointer++;
                            analyzedResult.ExposureTime = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.ExposureTime: " + analyzedResult.ExposureTime);

                            bytePointer++;
                            analyzedResult.AnalogGain = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.AnalogGain: " + analyzedResult.AnalogGain);

                            bytePointer++;
                            analyzedResult.AverageBrightnessLow = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.AverageBrightnessLow: " + analyzedResult.AverageBrightnessLow);

                            bytePointer++;
                            analyzedResult.AverageBrightnessHigh = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.AverageBrightnessHigh: " + analyzedResult.AverageBrightnessHigh);

                            bytePointer++;
                            analyzedResult.MinorCoupletCentre = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.MinorCoupletCentre: " + analyzedResult.MinorCoupletCentre);

                            bytePointer++;
                            analyzedResult.MinorCoupletBorder = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.MinorCoupletBorder: " + analyzedResult.MinorCoupletBorder);

                            bytePointer++;
                            analyzedResult.MajorCoupletCentre = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.MajorCoupletCentre: " + analyzedResult.MajorCoupletCentre);

                            bytePointer++;
                            analyzedResult.MajorCoupletBorder = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.MajorCoupletBorder: " + analyzedResult.MajorCoupletBorder);

                            bytePointer++;
                            analyzedResult.GreenRedDeadPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.GreenRedDeadPixels: " + analyzedResult.GreenRedDeadPixels);

                            bytePointer++;
                            analyzedResult.GreenBlueDeadPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.GreenBlueDeadPixels: " + analyzedResult.GreenBlueDeadPixels);

                            bytePointer++;
                            analyzedResult.RedDeadPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.RedDeadPixels: " + analyzedResult.RedDeadPixels);

                            bytePointer++;
                            analyzedResult.BlueDeadPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.BlueDeadPixels: " + analyzedResult.BlueDeadPixels);

                            bytePointer++;
                            analyzedResult.GreenRedWeakPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.GreenRedWeakPixels: " + analyzedResult.GreenRedWeakPixels);

                            bytePointer++;
                            analyzedResult.GreenBlueWeakPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.GreenBlueWeakPixels: " + analyzedResult.GreenBlueWeakPixels);

                            bytePointer++;
                            analyzedResult.RedWeakPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.RedWeakPixels: " + analyzedResult.RedWeakPixels);

                            bytePointer++;
                            analyzedResult.BlueWeakPixels = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.BlueWeakPixels: " + analyzedResult.BlueWeakPixels);

                            bytePointer++;
                            analyzedResult.DigitalGain = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.DigitalGain: " + analyzedResult.DigitalGain);

                            // One sub-block is done, and the pointer now rests on its last byte.
                            cameraTestResultSbCountSub--;

                            break;
                        // CamTestResBayerNdShutter
                        case CameraResultSbId.CamTestResBayerNdShutter:
                            this.trace.TraceInformation("Sub block ID: CameraResultSbId.CamTestResBayerNdShutter");

                            // Move pointer from SB lenth, SB sub lenth and SB PADDING.
                            bytePointer++;
                            bytePointer++;
                            // The ND and shutter block is the four byte header followed by four
                            // values: 20 bytes in all.
                            bytePointer++;

                            bytePointer++;
                            analyzedResult.NdFilterBrightnessLow = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.NdFilterBrightnessLow: " + analyzedResult.NdFilterBrightnessLow);

                            bytePointer++;
                            analyzedResult.NdFilterBrightnessHigh = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.NdFilterBrightnessHigh: " + analyzedResult.NdFilterBrightnessHigh);

                            bytePointer++;
                            analyzedResult.ShutterBrightnessLow = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.ShutterBrightnessLow: " + analyzedResult.ShutterBrightnessLow);

                            bytePointer++;
                            analyzedResult.ShutterBrightnessHigh = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.ShutterBrightnessHigh: " + analyzedResult.ShutterBrightnessHigh);

                            cameraTestResultSbCountSub--;

                            break;
                        // Bayer AF brightness
                        case CameraResultSbId.CamTestResBayerAfBrighness:
                            this.trace.TraceInformation("Sub block ID: CameraResultSbId.CamTestResBayerAfBrighness");

                            // Move pointer from SB lenth, SB sub lenth and SB PADDING.
                            bytePointer++;
                            bytePointer++;
                            // The autofocus brightness block is the header followed by six values,
                            // three for infinity and three for macro: 28 bytes in all.
                            bytePointer++;

                            // Inifinity vignetting ()
                            bytePointer++;
                            analyzedResult.InfinityVignetting = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.InfinityVignetting: " + analyzedResult.InfinityVignetting);

                            // Inifinity brightnessLow
                            bytePointer++;
                            analyzedResult.InfinityBrightnessLow = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.InfinityBrightnessLow: " + analyzedResult.InfinityBrightnessLow);

                            // Inifinity brightnessHigh
                            bytePointer++;
                            analyzedResult.InfinityBrightnessHigh = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.InfinityBrightnessHigh: " + analyzedResult.InfinityBrightnessHigh);

                            // Macro vignetting
                            bytePointer++;
                            analyzedResult.MacroVignetting = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.MacroVignetting: " + analyzedResult.MacroVignetting);

                            // Macro brightnessLow
                            bytePointer++;
                            analyzedResult.MacroBrightnessLow = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.MacroBrightnessLow: " + analyzedResult.MacroBrightnessLow);

                            // Macro brightnessHigh
                            bytePointer++;
                            analyzedResult.MacroBrightnessHigh = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                            bytePointer += 3;
                            this.trace.TraceInformation("analyzedResult.MacroBrightnessHigh: " + analyzedResult.MacroBrightnessHigh);

                            cameraTestResultSbCountSub--;

                            break;

                        // Bayer iris
                        case CameraResultSbId.CamTestResBayerIris:
                            this.trace.TraceInformation("Sub block ID: CameraResultSbId.CamTestResBayerIris");

                            // Move pointer from SB lenth and SB sub lenth.
                            bytePointer++;
                            // Unlike the other blocks, the iris block carries its own item count
                            // in the third header byte. After these two steps the pointer is on
                            // that count, and the next step passes the fourth header byte.
                            bytePointer++;

                            // Get itemCount for the iris length.
                            int lengthOfItemCount = isiResponse.IsiData[bytePointer];
                            this.trace.TraceInformation("CamTestResBayerIris ItemCount: " + lengthOfItemCount);

                            // Move to start of itemCount
                            bytePointer++;

                            int lengthCount = 0;

                            // Copy and analyze IrisAperture table.
                            if (lengthOfItemCount > 0)
                            {
                                // The array is allocated only when the count is above zero. With a
                                // count of 0, no items are read and IrisAperture keeps whatever
                                // CameraResult gave it.
                                analyzedResult.IrisAperture = new int[lengthOfItemCount];
                            }

                            // Items follow the header back to back, four bytes each, so the block
                            // is 4 plus 4 times the count bytes long. Example: with the id at byte
                            // p and three items, the items start at p+4, p+8 and p+12, and the
                            // block ends at p+15.
                            while (lengthOfItemCount > 0)
                            {
                                bytePointer++;

                                this.trace.TraceInformation("Item: " + lengthCount);

                                analyzedResult.IrisAperture[lengthCount] = HelperFunctions.fourBytesToInt32(isiResponse.IsiData[bytePointer], isiResponse.IsiData[bytePointer + 1], isiResponse.IsiData[bytePointer + 2], isiResponse.IsiData[bytePointer + 3]);
                                bytePointer += 3;
                                this.trace.TraceInformation("analyzedResult.IrisAperture: " + analyzedResult.IrisAperture[lengthCount]);

                                lengthCount++;
                                lengthOfItemCount--;
                            }

                            cameraTestResultSbCountSub--;

                            break;

                        // Bayer blemish
                        case CameraResultSbId.CamTestResBayerBlemish:
                            this.trace.TraceInformation("Sub block ID: CameraResultSbId.CamTestResBayerBlemish");

                            // Move pointer from SB lenth, SB sub lenth and SB PADDING.
                            bytePointer++;
                            bytePointer++;
                            // The blemish block holds four two byte values after the header: 12
                            // bytes in all. Each read steps once onto the value, reads two bytes,
                            // then steps once more to rest on the second byte.
                            bytePointer++;

                            bytePointer++;
                            // MsLsToWord receives the byte at the lower index as its first
                            // argument.
                            analyzedResult.BlemishCountLow = HelperFunctions.MsLsToWord((byte)isiResponse.IsiData[bytePointer], (byte)isiResponse.IsiData[bytePointer + 1]);
                            bytePointer++;
                            this.trace.TraceInformation("analyzedResult.BlemishCountLow: " + analyzedResult.BlemishCountLow);

                            bytePointer++;
                            analyzedResult.BlemishCountHigh = HelperFunctions.MsLsToWord((byte)isiResponse.IsiData[bytePointer], (byte)isiResponse.IsiData[bytePointer + 1]);
                            bytePointer++;
                            this.trace.TraceInformation("analyzedResult.BlemishCountHigh: " + analyzedResult.BlemishCountHigh);

                            bytePointer++;
                            analyzedResult.TresholdLow = HelperFunctions.MsLsToWord((byte)isiResponse.IsiData[bytePointer], (byte)isiResponse.IsiData[bytePointer + 1]);
                            bytePointer++;
                            this.trace.TraceInformation("analyzedResult.TresholdLow: " + analyzedResult.TresholdLow);

                            bytePointer++;
                            analyzedResult.TresholdHigh = HelperFunctions.MsLsToWord((byte)isiResponse.IsiData[bytePointer], (byte)isiResponse.IsiData[bytePointer + 1]);
                            bytePointer++;
                            this.trace.TraceInformation("analyzedResult.TresholdHigh: " + analyzedResult.TresholdHigh);

                            cameraTestResultSbCountSub--;

                            break;

                        // The parser has no generic length handling, so a sub-block with an
                        // unlisted id cannot be skipped and decoding stops with
                        // InvalidDataException.
                        default:
                            this.trace.TraceError("Something wrong in Camera result Sub Blocks... code should never come here.");
                            throw new InvalidDataException("Something wrong in Camera result Sub Blocks... code should never come here.");
                    }
                }
            }
            // This is also returned when the status or count check skipped decoding, in which case
            // only TestResultStatus comes from the reply.
            return analyzedResult;
        }

        /// <summary>
        /// Sub block identifiers of the camera test result.
        /// </summary>
        private enum CameraResultSbId
        {
            /// <summary>
            /// These values are the sub-block id bytes as they appear in the result reply. The main
            /// block id 0x0D is checked directly and is not part of this enum.
            /// </summary>
            CamTestResBayer = 0x13,
            CamTestResBayerNdShutter = 0x24,
            CamTestResBayerAfBrighness = 0x25,
            CamTestResBayerIris = 0x26,
            CamTestResBayerBlemish = 0x28
        }
    }
}

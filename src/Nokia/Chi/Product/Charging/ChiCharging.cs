using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.RD.MessageAPI.SosTest;
using InvalidDataException = System.IO.InvalidDataException;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Charging
{
   /// <summary>
   /// Implementation of IChiCharging interface.
   /// </summary>
   public class ChiCharging : IChiCharging
   {
      #region Private static members

      /// <summary>
      /// List of ChiCharging singleton instances.
      /// </summary>
      private static readonly Dictionary<string, ChiCharging> ChiChargingInstances;

      /// <summary>
      /// Lock to protect the instance creation counter.
      /// </summary>
      private static readonly object ChiChargingInstancesFlagLock;

      #endregion

      #region Private properties and members

      /// <summary>
      /// Reference of the connection assigned when reserving this resource.
      /// </summary>
      private readonly IChiConnection ChiConn;

      /// <summary>
      /// IChiMessaging itef reference
      /// </summary>
      IChiMessaging iChiMessaging;

      /// <summary>
      /// Indicates if Release method has been called.
      /// </summary>
      private bool released = false;
      /// <summary>
      /// Indicates if Initialize method has been called.
      /// </summary>
      private bool initialized = false;
      /// <summary>
      /// String containing connection identification.
      /// </summary>
      private string connectionId = null;

      private uint targetVoltageValue = 0;
      private uint inputCurrentValue = 0;
      private uint outputCurrentValue = 0;

      /// <summary>
      /// Trace source used for logging.
      /// </summary>
      private MarvinTraceSource trace;
      #endregion

      #region Private static constructors

      /// <summary>
      /// Static constructor to initialize singleton instance management counter.
      /// </summary>
      static ChiCharging()
      {
         ChiChargingInstancesFlagLock = new object();
         ChiChargingInstances = new Dictionary<string, ChiCharging>();
      }

      #endregion

      #region Private methods

      /// <summary>
      /// Constructs a ChiCharging object.
      /// </summary>
      /// <param name="ChiConnection">A <see  cref="IChiConnection"/>
      ///   to use for sending and receiving messages.
      /// </param>
      protected ChiCharging( IChiConnection ChiConnection )
      {
         if (ChiConnection == null)
         {
            throw new ArgumentNullException( "ChiConnection" );
         }

         connectionId = ChiConnection.GetConnectionId();
         ChiConn = ChiConnection;
         

         System.Reflection.MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
         this.trace = new MarvinTraceSource( method.DeclaringType.Namespace );
         trace.TraceInformation( "{0} being initialized.", method.Name );

         trace.TraceInformation( "Version of {0}.dll is {1}.", 
            System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
            System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() );

      }

      /// <summary>
      /// Returns the number of times this instance has been referenced.
      /// </summary>
      private int ReferenceCount { get; set; }

      #endregion

      #region Public interfaces

      /// <summary>
      /// Gets the CHI connection.
      /// </summary>
      /// <value>The CHI connection.</value>
      public IChiConnection ChiConnection
      {
         get
         {
            return ChiConn;
         }
      }

      /// <summary>
      /// Returns a new ChiCharging instance,
      /// if there is not a previous instance alive.
      /// Otherwise returns a reference to the previous instance.
      /// </summary>
      /// <param name="ChiConnection">A  <see cref="IChiConnection"/>
      ///   to use for sending and receiving messages.
      /// </param>
      /// <returns>A <see cref="IChiCharging"/> instance.</returns>
      public static IChiCharging CreateInstance( IChiConnection ChiConnection )
      {
         if (ChiConnection == null)
         {
            throw new ArgumentNullException( "ChiConnection" );
         }

         // Waiting at most 5 s for the lock keeps a caller from blocking forever. A timeout
         // surfaces as SimultaneousResourceHandlingException instead.
         if (!Monitor.TryEnter( ChiChargingInstancesFlagLock, 5000 ))
         {
            throw new SimultaneousResourceHandlingException( "The method is being called simultaneously." );
         }

         try
         {
            // There is one shared instance per connection id. Every call, even one that finds an
            // existing instance, increments ReferenceCount, so each CreateInstance must be matched
            // by one Release.
            if(!ChiChargingInstances.ContainsKey( ChiConnection.GetConnectionId() ))
            {
               ChiChargingInstances[ChiConnection.GetConnectionId()] = new ChiCharging( ChiConnection );
            }
            ( ChiChargingInstances[ChiConnection.GetConnectionId()] as ChiCharging ).ReferenceCount++;
            return ChiChargingInstances[ChiConnection.GetConnectionId()];
         }
         finally
         {
            Monitor.Exit( ChiChargingInstancesFlagLock );
         }
      }

      /// <summary>
      /// Initializes IChiMessaging instance
      /// </summary>
      /// <param name="chiMessaging">Chi messaging interface instance</param>
      internal virtual void InitializeMessaging(IChiMessaging chiMessaging)
      {
          // Messaging is set up only once. A supplied instance takes priority over creating one
          // from the connection, and later calls do nothing even if they pass a different
          // instance.
          if (iChiMessaging == null)
          {
              if (chiMessaging != null)
              {
                  iChiMessaging = chiMessaging;
              }
              else
              {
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
      /// Initializes the object.
      /// </summary>
      /// <exception cref="System.ObjectDisposedException">
      /// The method is called after <see cref="Release"/> method.
      /// </exception>
      public void Initialize()
      {
         if (released)
         {
            throw new ObjectDisposedException( ToString() );
         }

         // A repeated Initialize returns without doing anything, so messaging is created and
         // initialized only once per instance.
         if (initialized)
         {
            return;
         }

         InitializeMessaging(null);

         initialized = true;
      }

      /// <summary>
      /// Gets the "released" state.
      /// </summary>
      /// <returns>"true" if the object has been released, otherwise "false".</returns>
      internal virtual bool IsReleased() 
      {
         return released;
      }

      /// <summary>
      /// Gets the "initialized" state.
      /// </summary>
      /// <returns>"true" if the object has been initialized, otherwise "false".</returns>
      internal virtual bool IsInitialized()
      {
         return initialized;
      }

      /// <summary>
      /// Releases the resource.
      /// </summary>
      /// <param name="releasing">Value indicating whether the object is being
      /// finalized or not.</param>
      protected virtual void Release( bool releasing )
      {
         if (IsReleased())
         {
            return;
         }

         // the singleton instance is released in the ReleaseInstance-method;
         // IChiMessaging is released below by the last holder.
         ReleaseInstance( connectionId );
                  
         // Other holders still reference this instance, so its state is left intact. Note that
         // released stays false here, so a repeated Release from the same holder will decrement
         // the count again.
         if (ReferenceCount > 0)
         {
            return;
         }

         if (iChiMessaging != null)
         {
            iChiMessaging.Release();
            iChiMessaging = null;
         }

         // mark properties and attributes 
         released = true;
         initialized = false;
         connectionId = string.Empty;
      }

      /// <summary>
      /// Releases the singleton instance.
      /// </summary>
      /// <param name="connectionId">Identification string of the used connection.</param>
      private static void ReleaseInstance( string connectionId )
      {
         if (!Monitor.TryEnter( ChiChargingInstancesFlagLock, 5000 ))
         {
            throw new SimultaneousResourceHandlingException( "The method is being called simultaneously." );
         }

         try
         {
            if(ChiChargingInstances.ContainsKey( connectionId ))
            {
               var instance = ( ChiChargingInstances[connectionId] as ChiCharging );
               instance.ReferenceCount--;
               // The dictionary entry is removed when the count drops to zero or below. A later
               // CreateInstance for the same connection then builds a new object; it does not
               // revive the released one.
               if (instance.ReferenceCount <= 0)
               {
                  ChiChargingInstances.Remove( connectionId );
               }
            }
         }
         finally
         {
            Monitor.Exit( ChiChargingInstancesFlagLock );
         }
      }
      
      /// <summary>
      /// Releases the object ensuring all used resources are freed.
      /// </summary>
      public void Release()
      {
         trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
         Release( true );
         GC.SuppressFinalize( this );
      }
      #endregion Public interfaces

      private long myTimeout = 50000000;
      /// <summary>
      /// Gets or sets timeout.
      /// </summary>
      /// <value>
      /// The timeout value to use.
      /// </value>
      /// <exception cref="System.IO.InvalidDataException">Set: Charging : Configure timeout does not allow negative ConfigureTimeout.</exception>
      public long ConfigureTimeout
      {
         get
         {
             trace.TraceInformation("{0} get called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
             // The value is stored in ticks and exposed in milliseconds. 10,000 ticks make 1 ms,
             // so the default 50,000,000 ticks reads as 5000.
             return (myTimeout / 10000);
         }
         set
         {
             trace.TraceInformation("{0} set called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
             // Zero is also rejected, even though the message only mentions negative values. Very
             // large millisecond values will overflow long when multiplied by 10,000.
             if (value > 0)
             {
                 trace.TraceInformation("Charging ConfigureTimeout: " + value);
                 myTimeout = (value * 10000); // milliseconds to ticks
                 Console.WriteLine("Charging timeout: " + myTimeout);
             }
             else
             {
                 trace.TraceError("Charging ConfigureTimeout was negative, => Not allowed: " + value);
                 throw new InvalidDataException("Charging: Configure timeout does not allow negative ConfigureTimeout.");
             }
         }
      }

      public bool SetChargingTargetVoltage(int voltage) {
         trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
         // Negative values are refused with false rather than an exception, and the stored setting
         // keeps its previous value. The value only takes effect on the next UsbChargingControlOn;
         // nothing is sent to the device here.
         if(voltage < 0)
         {
            trace.TraceWarning("SetChargingTargetVoltage voltage bellow zero: " + voltage);
            return false;
         }
         trace.TraceInformation("SetChargingTargetVoltage voltage: " + voltage);
         targetVoltageValue = (uint)voltage;
         return true;
      }

      public bool SetChargingInputCurrent(int inputCurrent) {
         trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
         if(inputCurrent < 0)
         {
            trace.TraceWarning("SetChargingInputCurrent voltage bellow zero: " + inputCurrent);
            return false;
         }
         trace.TraceInformation("SetChargingInputCurrent: " + inputCurrent);
         inputCurrentValue = (uint)inputCurrent;
         return true;
      }

      public bool UsbChargingControlOn() {
         trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
         // The state checks are done in this order: "not initialized" first, then "released".
         // Because Release also clears initialized, a call after the last Release gets
         // InvalidOperationException, not ObjectDisposedException.
         if(!IsInitialized()) {
            trace.TraceError("{0} ...not Initialized.", System.Reflection.MethodBase.GetCurrentMethod().Name );            
            throw new InvalidOperationException( "Not initialized." );
         }

         if(IsReleased())
         {
            trace.TraceError("{0} ...released already.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            throw new ObjectDisposedException(ToString());
         }

         //TS_EM_CONTROL_MSG(0x80)         
         IsiMessage message = new IsiMessage();
         // Every message built here (0x80 on and off, 0x88 read) goes to the SosTest resource with
         // transaction id 0x03. The reply is taken as whatever SendAndReceive returns for this
         // request.
         message.Resource = SosTestResource.ResourceId;
         message.MessageId = (byte) 0x80;
         List<byte> sblist = new List<byte>();
         sblist.Add((byte) 0x03);/* TransId */
         sblist.Add((byte) 0x00);/* SubBlockCount */
         int subblocksCount = 0;

         // A stored value of 0 means "not set", so that sub-block is left out. A current or
         // voltage of exactly 0 can therefore never be sent to the device; setting 0 only drops
         // the block.
         if(inputCurrentValue > 0)
         {
            trace.TraceInformation("EM_CONTROL_INPUT_CURRENT SB added. Current: "+inputCurrentValue);
            subblocksCount++;
            // Each sub-block has 8 bytes: id 0x98, length 8, two selector bytes, then a big-endian
            // DWord. The second selector byte picks the quantity: 0x00 is input current, 0x03 is
            // charging voltage, 0x02 is the supply switch. For example, a current of 500
            // (0x000001F4) is sent as 00 00 01 F4.
            sblist.Add((byte) 0x98);/* SubBlockId */
            sblist.Add((byte) 0x08);/* SubBlockLength=8 */
            sblist.Add((byte) 0x00);/* DummyByte1 */
            sblist.Add((byte) 0x00);/* DummyByte2 */          
            sblist.Add(HelperFunctions.HiByteOfDWord(inputCurrentValue));/* DWord (Current) */
            sblist.Add(HelperFunctions.HMidByteOfDWord(inputCurrentValue));/* DWord (Current)*/
            sblist.Add(HelperFunctions.LMidByteOfDWord(inputCurrentValue));/* DWord (Current) */
            sblist.Add(HelperFunctions.LoByteOfDWord(inputCurrentValue));/* DWord (Current)*/
         }
         if(targetVoltageValue > 0)
         {
            trace.TraceInformation("EM_CONTROL_CHARGING_VOLTAGE SB added. Voltage: "+ targetVoltageValue);
            subblocksCount++;
            sblist.Add((byte) 0x98);/* SubBlockId */
            sblist.Add((byte) 0x08);/* SubBlockLength=8 */
            sblist.Add((byte) 0x00);/* DummyByte1 */
            sblist.Add((byte) 0x03);/* DummyByte2 */          
            sblist.Add(HelperFunctions.HiByteOfDWord(targetVoltageValue));/* DWord (Voltage) */
            sblist.Add(HelperFunctions.HMidByteOfDWord(targetVoltageValue));/* DWord (Voltage) */
            sblist.Add(HelperFunctions.LMidByteOfDWord(targetVoltageValue));/* DWord (Voltage) */
            sblist.Add(HelperFunctions.LoByteOfDWord(targetVoltageValue));/* DWord (Voltage) */
         }

         // The supply-switch sub-block is always added and always goes last, after any current or
         // voltage blocks. Its value 1 switches the supply on.
         subblocksCount++;
         sblist.Add((byte) 0x98);/* SubBlockId */
         sblist.Add((byte) 0x08);/* SubBlockLength=8 */
         sblist.Add((byte) 0x00);/* DummyByte1 */
         sblist.Add((byte) 0x02);/* DummyByte2 */          
         sblist.Add((byte) 0x00);/* DWord (SupplySwitch) */
         sblist.Add((byte) 0x00);/* DWord (SupplySwitch) */
         sblist.Add((byte) 0x00);/* DWord (SupplySwitch) */
         sblist.Add((byte) 0x01);/* DWord (SupplySwitch) supply on 0x01*/

         // The count byte at index 1 holds 0 until now. It is patched here because the optional
         // sub-blocks decide the total: 1 for the supply switch alone, up to 3 with current and
         // voltage. The count must match the number of 8-byte blocks appended, or the device will
         // read the payload wrongly.
         sblist[1] = (byte) subblocksCount;

         foreach(byte element in sblist)
         {
            message+=element;
         }
         trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(message, true));
         IsiMessage response;
         try
         {
            // myTimeout is in ticks, so new TimeSpan(ticks) gives the wait directly. The default
            // of 50,000,000 ticks is 5 seconds.
            response = iChiMessaging.SendAndReceive( message, new TimeSpan( myTimeout ) );
         }
         catch (Exception e) {
             trace.TraceInformation("Timeout happened in method {0}", System.Reflection.MethodBase.GetCurrentMethod().Name);
             throw new TimeoutException("Exception from messaging was:"+e.GetType().ToString());
         }
         trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));
         //Check if this is a Common Message
         if(HelperFunctions.IsThisCommonMsg( response )) {
            if(HelperFunctions.IsThisCommonAuthMsg( response )) {
               trace.TraceError( "This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name );
               throw new InvalidDataException( "Service:"+System.Reflection.MethodBase.GetCurrentMethod().Name+ " requires authentication before usage!" );
            }
            else {
               trace.TraceError( "This service {0} is not supported by the device!", System.Reflection.MethodBase.GetCurrentMethod().Name );
               throw new InvalidDataException( "Service:"+System.Reflection.MethodBase.GetCurrentMethod().Name+ " is not supported by the device!" );
            }
         }

         //TS_EM_CONTROL_RESP(0x81)
         int status=response[11]; //UINT8        Status;  
         trace.TraceInformation("Response status: "+ status);
         Console.WriteLine("Response status: "+response[11]);
         if(status==0){
            return true;
         }
         return false;
      }

      public bool UsbChargingControlOff() {
         trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
         if(!IsInitialized()) {
            trace.TraceError("{0} ...not Initialized.", System.Reflection.MethodBase.GetCurrentMethod().Name );            
            throw new InvalidOperationException( "Not initialized." );
         }

         if(IsReleased())
         {
            trace.TraceError("{0} ...released already.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            throw new ObjectDisposedException(ToString());
         }
         
         //TS_EM_CONTROL_MSG(0x80)         
         IsiMessage message = new IsiMessage();
         message.Resource = SosTestResource.ResourceId;
         message.MessageId = (byte) 0x80;
         // This is the same layout as the on message, but it holds exactly one sub-block: the
         // supply switch with value 0. The stored current and voltage settings are not sent when
         // switching off.
         message   += (byte) 0x03;/* TransId */         
         message   += (byte) 0x01;/* SubBlockCount */
         
         message   += (byte) 0x98;/* SubBlockId */
         message   += (byte) 0x08;/* SubBlockLength=8 */
         message   += (byte) 0x00;/* DummyByte1 */
         message   += (byte) 0x02;/* DummyByte2 */          
         message   += (byte) 0x00;/* DWord (SupplySwitch) */
         message   += (byte) 0x00;/* DWord (SupplySwitch) */
         message   += (byte) 0x00;/* DWord (SupplySwitch) */
         message   += (byte) 0x00;/* DWord (SupplySwitch) supply off 0x00*/
         trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(message, true));
         IsiMessage response;
         try
         {
            response = iChiMessaging.SendAndReceive( message, new TimeSpan( myTimeout ) );
         }
         catch (Exception e) {
             trace.TraceInformation("Timeout happened in method {0}", System.Reflection.MethodBase.GetCurrentMethod().Name);
             throw new TimeoutException("Exception from messaging was:"+e.GetType().ToString());
         }
         trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));
         //Check if this is a Common Message
         if(HelperFunctions.IsThisCommonMsg( response )) {
            if(HelperFunctions.IsThisCommonAuthMsg( response )) {
               trace.TraceError( "This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name );
               throw new InvalidDataException( "Service:"+System.Reflection.MethodBase.GetCurrentMethod().Name+ " requires authentication before usage!" );
            }
            else {
               trace.TraceError( "This service {0} is not supported by the device!", System.Reflection.MethodBase.GetCurrentMethod().Name );
               throw new InvalidDataException( "Service:"+System.Reflection.MethodBase.GetCurrentMethod().Name+ " is not supported by the device!" );
            }
         }

         //TS_EM_CONTROL_RESP(0x81)
         int status=response[11]; //UINT8        Status;  
         trace.TraceInformation("Response status: "+ status);
         Console.WriteLine("Response status: "+response[11]);
         if(status==0){
            return true;
         }
         return false;
      }

      public int GetBatteryVoltage() {      
         trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
         if(!IsInitialized()) {
            trace.TraceError("{0} ...not Initialized.", System.Reflection.MethodBase.GetCurrentMethod().Name );            
            throw new InvalidOperationException( "Not initialized." );
         }

         if(IsReleased())
         {
            trace.TraceError("{0} ...released already.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            throw new ObjectDisposedException(ToString());
         }
         
         //TS_EM_CONTROL_READ_REQ(0x88)
         IsiMessage message = new IsiMessage();
         message.Resource = SosTestResource.ResourceId;
         message.MessageId = (byte) 0x88;
         message   += (byte) 0x03;/* TransId */         
         message   += (byte) 0x00;/* SubBlockCount */
         trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(message, true));
         IsiMessage response;
         try
         {
            response = iChiMessaging.SendAndReceive( message, new TimeSpan( myTimeout ) );
         }
         catch (Exception e) {
             trace.TraceInformation("Timeout happened in method {0}, error {1}", System.Reflection.MethodBase.GetCurrentMethod().Name,e.Message);
             throw new TimeoutException("Exception from messaging was: "+e.GetType());
         }
         trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));
         //Check if this is a Common Message
         if(HelperFunctions.IsThisCommonMsg( response )) {
            if(HelperFunctions.IsThisCommonAuthMsg( response )) {
               trace.TraceError( "This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name );
               throw new InvalidDataException( "Service: "+System.Reflection.MethodBase.GetCurrentMethod().Name+ " requires authentication before usage!" );
            }
            else {
               trace.TraceError( "This service {0} is not supported by the device!", System.Reflection.MethodBase.GetCurrentMethod().Name );
               throw new InvalidDataException( "Service: "+System.Reflection.MethodBase.GetCurrentMethod().Name+ " is not supported by the device!" );
            }
         }
         
         //TS_EM_CONTROL_READ_RESP(0x89)
         int value = 0;//default
         // The reply fields start at byte 9: the message id, then the status, then the sub-block
         // count. Exactly one 0xA1 sub-block of length 8 is accepted. Any other id, status, count
         // or length throws InvalidDataException. This differs from the on and off methods, which
         // return false on a bad status.
         int offset = 9;
         byte msgId = response[offset++];
         byte status = response[offset++];
         byte sBCount = response[offset++];
         if(msgId==0x89 && status == 0x00)
         {
            if(sBCount==1)
            {
               byte sBId = response[offset++];
               byte sBLen = response[offset++];
               // Skipping the two selector bytes leaves offset on the first byte of the four-byte
               // value. That value is passed to fourBytesToInt32 in the order it appears in the
               // reply.
               offset = offset + 2; //skip 2x dummy bytes
               if(sBId==0xA1 && sBLen==8)
               {
                  value = HelperFunctions.fourBytesToInt32(response[offset], response[offset+1], response[offset+2], response[offset+3]);
               }
               else
               {
                  string errorMessage = string.Format( "TS_EM_CONTROL_READ_RESP, has wrong SB content, sBId = {0:X}, sBLen = {1:X}" , sBId, sBLen );
                  trace.TraceError( errorMessage );
                  throw new InvalidDataException( errorMessage );
               }
            }
            else
            {
               string errorMessage = string.Format( "TS_EM_CONTROL_READ_RESP, has wrong amount of sBs, sBCount = {0}" , sBCount );
               trace.TraceError( errorMessage );
               throw new InvalidDataException( errorMessage );
            }
         }
         else
         {
            string errorMessage = string.Format( "TS_EM_CONTROL_READ_RESP(0x89) with status TEST OK expected but msgId = {0:X}, status = {1:X}" , msgId, status );
            trace.TraceError( errorMessage );
            throw new InvalidDataException( errorMessage );
         }

         string responseMsg = string.Format( "Response TS_EM_CONTROL_READ_RESP status = {0}, Battery voltage = {1} " , status, value);
         trace.TraceInformation(responseMsg);
         Console.WriteLine(responseMsg);
         return value;
      }

   }/// <summary>
   /// Definition of IChiCharging interface.
   /// </summary>
   public interface IChiCharging : IInitializable, IReleasable
   {
      /// <summary>
      /// Gets or sets timeout.
      /// </summary>
      /// <value>
      /// The timeout value to use.
      /// </value>
      /// <exception cref="System.IO.InvalidDataException">Set: Configure timeout does not allow negative ConfigureTimeout.</exception>
      long ConfigureTimeout { get; set; }
      
      /// <summary>
      /// Method used to set the target voltage for charging. 
      /// </summary>
      /// <param name="voltage">Battery voltage level. </param>
      /// <returns>Returns true on success, otherwise false.</returns>
      /// <exception cref="System.ObjectDisposedException">The method is called after Release is called.</exception>
      /// <exception cref="System.InvalidOperationException">Method is called before calling
      ///   Initialize or after calling Release.</exception>
      bool SetChargingTargetVoltage(int voltage);

      /// <summary>
      /// Method used to set the input current for charging. 
      /// </summary>
      /// <param name="inputCurrent">Current level in mA.</param>
      /// <returns>Returns true on success, otherwise false.</returns>
      /// <exception cref="System.ObjectDisposedException">The method is called after Release is called.</exception>
      /// <exception cref="System.InvalidOperationException">Method is called before calling
      ///   Initialize or after calling Release.</exception>
      bool SetChargingInputCurrent(int inputCurrent);

      /// <summary>
      /// Method used to read the Battery Voltage level.
      /// </summary>
      /// <returns>Returns the battery voltage read from the device.</returns>
      /// <exception cref="System.ObjectDisposedException">The method is called after Release is called.</exception>
      /// <exception cref="System.InvalidOperationException">Method is called before calling
      ///   Initialize or after calling Release.</exception>
      int GetBatteryVoltage();

      /// <summary>
      /// Method used to Switch Charging On. SubBlocks used based on the set charging voltage and input current values.
      /// </summary>
      /// <returns>Returns true on turned on, otherwise false.</returns>
      /// <exception cref="System.ObjectDisposedException">The method is called after Release is called.</exception>
      /// <exception cref="System.InvalidOperationException">Method is called before calling
      ///   Initialize or after calling Release.</exception>
      bool UsbChargingControlOn();

      /// <summary>
      /// Method used to Switch Charging Off.
      /// </summary>
      /// <returns>Returns true on turned off, otherwise false.</returns>
      /// <exception cref="System.ObjectDisposedException">The method is called after Release is called.</exception>
      /// <exception cref="System.InvalidOperationException">Method is called before calling
      ///   Initialize or after calling Release.</exception>
      bool UsbChargingControlOff();
   }

}

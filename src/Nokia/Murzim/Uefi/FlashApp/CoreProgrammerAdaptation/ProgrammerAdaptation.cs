/*
 * Adapts a core flash programmer to a device connection: it reserves the link, sends the
 * programmer's messages over a message stream, and turns the programmer's progress and diagnostic
 * callbacks into a public event and trace output. Call Initialize first, since it builds the
 * stream, the messaging wrapper and the programmer. Then call SubscribeEvents and StartThreads
 * before any Program method. Each callback only appends to a locked list and signals an
 * AutoResetEvent; one background worker per list drains it and raises or traces the data on its
 * own thread. StopThreads sets a shared volatile flag, and Release frees the reservation and
 * disposes the stream.
 */
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Connectivity.Messaging;
using Nokia.Murzim.Connectivity.FuseAdaptation;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Diagnostics;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using FuseLib;

namespace Nokia.Murzim.Uefi.FlashApp.CoreProgrammerAdaptation
{
    /// <summary>
    /// Wrapper for access to the Core Programmer functionalities.
    /// </summary>
    public class ProgrammerAdaptation
    {
        /// <summary>
        /// Stored by the constructor but used only through the cast made in Initialize; it must
        /// implement IMurzimFuseConnection or Initialize throws.
        /// </summary>
        IMurzimConnection murzimConnection;
        Thread progressThread = null;
        Progress progress = null;
        Thread diagnosticThread = null;
        Thread diagnosticErrorThread = null;
        Diagnostic diagnostic = null;
        /// <summary>
        /// One auto-reset signal per queue; several Set calls before a worker waits collapse into a
        /// single wake-up, which is why each worker drains its whole list at once.
        /// </summary>
        private AutoResetEvent progressDataEvent = new AutoResetEvent(false);
        private AutoResetEvent diagnosticDataEvent = new AutoResetEvent(false);
        private AutoResetEvent diagnosticErrorDataEvent = new AutoResetEvent(false);
        /// <summary>
        /// Null until Initialize runs, so SubscribeEvents, UnsubscribeEvents and the Program
        /// methods throw NullReferenceException if called earlier.
        /// </summary>
        CoreProgrammer.Programmer programmer = null;
        Messaging messaging = null;
        private IMurzimFuseConnection murzimFuseConnection = null;
        private MessageStream messageStream = null;

        /// <summary>
        /// Volatile so the three worker loops see the value StopThreads writes without extra
        /// locking; it is never reset, so a stopped instance cannot restart its workers.
        /// </summary>
        private volatile bool threadStop = false;

        /// <summary>
        /// Each list is both the queue and its own lock object; the event handlers add under the
        /// lock and the workers drain under it.
        /// </summary>
        List<KeyValuePair<int, int>> progressData = new List<KeyValuePair<int, int>>();
        List<string> diagnosticData = new List<string>();
        List<string> diagnosticErrorData = new List<string>();
        public ProgrammerAdaptation(IMurzimConnection murzimConnection)
        {
            this.murzimConnection = murzimConnection;
        }

        /// <summary>
        /// Event triggered upon the progress indication.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChange;

        /// <summary>
        /// Initializes the instance of the Programmer adaptation.
        /// </summary>
        /// <exception cref="WrongConnectionTypeException">
        /// Throws an exception when the murzimConnection has a wrong type.
        /// </exception>
        public void Initialize()
        {
            Tracer<ProgrammerAdaptation>.WriteInformation(MethodInfo.GetCurrentMethod().Name + ": Initializing.");

            // The programmer needs the DTL messaging that only a fuse connection exposes, so any
            // other connection type is rejected before anything is built.
            this.murzimFuseConnection = this.murzimConnection as IMurzimFuseConnection;
            if (this.murzimFuseConnection == null)
            {
                throw new WrongConnectionTypeException(typeof(IMurzimFuseConnection).ToString());
            }

            // Ties the reservation to this process, for example process id 4242 gives
            // "CoreProgrammerPid4242"; the same key is set on both the DTL reservation and the
            // message stream so the two match.
            string reservationKey = string.Format("CoreProgrammerPid{0}", System.Diagnostics.Process.GetCurrentProcess().Id);
            ((FuseLib.IConnectionReservation)(object)this.murzimFuseConnection.GetDtlMessaging()).ReservationKey = reservationKey;
            // The stream wraps the same DTL messaging object whose reservation key was just set.
            this.messageStream = new MessageStream((FuseLib.IDtlMessaging)this.murzimFuseConnection.GetDtlMessaging(), "Programmer");
            this.messageStream.SetObjectIdFilterState(false);
            this.messageStream.SetReservationKey(reservationKey);

            this.messaging = new Messaging(this.messageStream);

            // The programmer gets the progress, messaging and diagnostic wrappers below before any
            // call that could use them.
            this.programmer = new CoreProgrammer.Programmer();

            this.progress = new Progress();
            this.diagnostic = new Diagnostic();

            this.programmer.SetProgress(this.progress);
            this.programmer.SetMessaging(this.messaging);
            this.programmer.SetDiagnostic(this.diagnostic);
        }

        /// <summary>
        /// Starts dedicated therads for agregating progress and diagnostic data.
        /// </summary>
        public void StartThreads()
        {
            Tracer<ProgrammerAdaptation>.WriteInformation(MethodInfo.GetCurrentMethod().Name + ": Starting threads.");

            // Each worker is a background thread, so it will not keep the process alive if
            // StopThreads is never called.
            this.progressThread =
                new Thread(new ParameterizedThreadStart(this.WorkerProgress));
            this.progressThread.IsBackground = true;
            this.progressThread.Name = "ProgressThread";
            this.progressThread.Start();

            this.diagnosticThread =
                new Thread(new ParameterizedThreadStart(this.WorkerDiagnostic));
            this.diagnosticThread.IsBackground = true;
            this.diagnosticThread.Name = "DiagnosticThread";
            this.diagnosticThread.Start();

            this.diagnosticErrorThread =
                new Thread(new ParameterizedThreadStart(this.WorkerErrorDiagnostic));
            this.diagnosticErrorThread.IsBackground = true;
            this.diagnosticErrorThread.Name = "DiagnosticErrorThread";
            this.diagnosticErrorThread.Start();
        }


        /// <summary>
        /// Subscribes on the progress and diagnostic events.
        /// </summary>
        public void SubscribeEvents()
        {
            Tracer<ProgrammerAdaptation>.WriteInformation(MethodInfo.GetCurrentMethod().Name + ": Subscribing events.");


            {
                // Once subscribed, these handlers run on whatever thread the programmer raises
                // them from, so they do no work beyond queueing.
                this.programmer.OnProgressChange += this.OnProgressChange;
                this.programmer.OnDiagnosticMessage += this.OnDiagnosticMessage;
                this.programmer.OnDiagnosticError += this.OnDiagnosticErrorMessage;
             }
        }

        /// <summary>
        /// Stops the progress and diagnostic threads.
        /// </summary>
        public void StopThreads()
        {
            Tracer<ProgrammerAdaptation>.WriteInformation(MethodInfo.GetCurrentMethod().Name + ": Stopping threads.");
            // Only raises the flag; each worker exits after its current 10 ms wait or current
            // batch, and this method does not wait for that.
            this.threadStop = true;
        }

        /// <summary>
        /// Unsubscribes from the progress and diagnostic events.
        /// </summary>
        public void UnsubscribeEvents()
        {
            Tracer<ProgrammerAdaptation>.WriteInformation(MethodInfo.GetCurrentMethod().Name + ": Unsubscribing events.");

            {
                // Removes the same delegates SubscribeEvents added; calling this without a prior
                // subscribe leaves the programmer's events unchanged.
                this.programmer.OnProgressChange -= this.OnProgressChange;
                this.programmer.OnDiagnosticMessage -= this.OnDiagnosticMessage;
                this.programmer.OnDiagnosticError -= this.OnDiagnosticErrorMessage;
            }
        }


        /// <summary>
        /// Progress thread worker.
        /// </summary>
        /// <param name="data">Thread worker data.</param>
        public void WorkerProgress(object data)
        {
            // Polls the stop flag between waits, so shutdown latency is about the 10 ms timeout
            // plus the time to deliver one report.
            while (this.threadStop == false)
            {
                // A timeout returns false and the loop simply re-checks the stop flag.
                if (this.progressDataEvent.WaitOne(10))
                {
                    List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
                    lock (this.progressData)
                    {
                        if (this.progressData.Count > 0)
                        {
                            // Only the newest queued entry is kept and everything else queued since
                            // the last wake-up is discarded. Listeners therefore get at most one
                            // progress report per wake-up, the newest one in the batch.
                            list = new List<KeyValuePair<int, int>> { this.progressData[this.progressData.Count - 1] };
                            this.progressData.Clear();
                        }
                        else
                        {
                            // Reached when a Set arrived after an earlier wake-up had already
                            // drained the item it announced.
                            Tracer<ProgrammerAdaptation>.WriteWarning("No progress data to indicate.");
                        }
                    }

                    if (list.Count != 0)
                    {
                        // Key carries Total and Value carries Current, matching the pair built in
                        // OnProgressChange. ProgressChange subscribers run here on ProgressThread,
                        // outside the lock.
                        this.OnProgress(new ProgressEventArgs(list[0].Key, list[0].Value));
                        list.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Diagnostic thread worker.
        /// </summary>
        /// <param name="data">Thread worker data.</param>
        public void WorkerDiagnostic(object data)
        {
            while (this.threadStop == false)
            {
                // Unlike progress, every queued diagnostic message is delivered, in the order the
                // handler added them.
                if (this.diagnosticDataEvent.WaitOne(10))
                {
                    List<string> list = new List<string>();
                    lock (this.diagnosticData)
                    {
                        if (this.diagnosticData.Count > 0)
                        {
                            // The copy lets the messages be traced after the lock is released, so
                            // the callback thread is not blocked by tracing.
                            list = new List<string>(this.diagnosticData);
                            this.diagnosticData.Clear();
                        }
                        else
                        {
                            Tracer<ProgrammerAdaptation>.WriteWarning("No diagnostic data to indicate.");
                        }
                    }

                    if (list.Count != 0)
                    {
                        foreach (string message in list)
                        {
                            // Each message goes to OnDiagnostic, which only writes it to the
                            // trace.
                            this.OnDiagnostic(new DiagnosticEventArgs(message));
                        }

                        list.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Diagnostic error thread worker.
        /// </summary>
        /// <param name="data">Thread worker data.</param>
        public void WorkerErrorDiagnostic(object data)
        {
            while (this.threadStop == false)
            {
                if (this.diagnosticErrorDataEvent.WaitOne(10))
                {
                    List<string> list = new List<string>();
                    lock (this.diagnosticErrorData)
                    {
                        if (this.diagnosticErrorData.Count > 0)
                        {
                            list = new List<string>(this.diagnosticErrorData);
                            this.diagnosticErrorData.Clear();
                        }
                        else
                        {
                            Tracer<ProgrammerAdaptation>.WriteWarning("No diagnostic error data to indicate.");
                        }
                    }

                    if (list.Count != 0)
                    {
                        foreach (string message in list)
                        {
                            // Error messages go to OnDiagnosticError, which writes them at error
                            // level.
                            this.OnDiagnosticError(new DiagnosticEventArgs(message));
                        }

                        list.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Programs the device with the specified file.
        /// </summary>
        /// <param name="file">File to program with.</param>
        /// <exception cref="ProgrammingException">
        /// When the programming operation has failed.
        /// </exception>
        [MTAThread]
        public void Program(string file)
        {
            // The DTL messaging object is taken to hold the exclusive reservation for the whole
            // call.
            FuseLib.IConnectionReservation reservation = (FuseLib.IConnectionReservation)(object)this.murzimFuseConnection.GetDtlMessaging();
            reservation.SetReservationState(EnumConnectionReservationState.STATE_EXCLUSIVE);

            // The finally block puts the reservation back to released whether ProgramFile returns
            // an error or throws.
            try
            {
                Tracer<ProgrammerAdaptation>.WriteInformation("File to program: " + file);

                int result = this.programmer.ProgramFile(file);

                // there are some cases when the diagnostics message will be sent by the core library even after it has 
                // returned and exited the programming method, adding the delay until more generic sollution is present.
                Thread.Sleep(500);

                // Zero means success; any other return code is logged in hexadecimal and thrown.
                if (result != 0)
                {
                    Tracer<ProgrammerAdaptation>.WriteError("Programming operation has failed with error code: " + result.ToString("X"));
                    // ProgrammingException appends the code in decimal, so code 255 is traced as
                    // "FF" but the exception message ends in "255".
                    throw new ProgrammingException("Programming operation has failed with error code: ", result);
                }

                Tracer<ProgrammerAdaptation>.WriteInformation("Programming successful, file programmed: " + file);
            }
            finally
            {
                reservation.SetReservationState(EnumConnectionReservationState.STATE_RELEASED);
            }
        }

        [MTAThread]
        public void ProgramSignedFfu(string file, string options)
        {
            // Same reserve, call, wait and check sequence as Program, with the options string
            // passed through to the programmer untouched.
            FuseLib.IConnectionReservation reservation = (FuseLib.IConnectionReservation)(object)this.murzimFuseConnection.GetDtlMessaging();
            reservation.SetReservationState(EnumConnectionReservationState.STATE_EXCLUSIVE);

            try
            {
                Tracer<ProgrammerAdaptation>.WriteInformation("ProgramSignedFfu: " + file);

                int result = this.programmer.ProgramSignedFfuFile(file, options);

                // there are some cases when the diagnostics message will be sent by the core library even after it has 
                // returned and exited the programming method, adding the delay until more generic sollution is present.
                Thread.Sleep(500);

                if (result != 0)
                {
                    Tracer<ProgrammerAdaptation>.WriteError("ProgramSignedFfu operation has failed with error code: " + result.ToString("X"));
                    throw new ProgrammingException("Signed FFU programming operation has failed with error code: ", result);
                }

                Tracer<ProgrammerAdaptation>.WriteInformation("ProgramSignedFfu successful, file programmed: " + file);
            }
            finally
            {
                reservation.SetReservationState(EnumConnectionReservationState.STATE_RELEASED);
            }
        }

        [MTAThread]
        public void ProgramSdCard(string file)
        {
            // Same reserve, call, wait and check sequence as Program, for the SD card variant.
            FuseLib.IConnectionReservation reservation = (FuseLib.IConnectionReservation)(object)this.murzimFuseConnection.GetDtlMessaging();
            reservation.SetReservationState(EnumConnectionReservationState.STATE_EXCLUSIVE);

            try
            {
                Tracer<ProgrammerAdaptation>.WriteInformation("ProgramSdCard: " + file);

                int result = this.programmer.ProgramSdCardFile(file);

                // there are some cases when the diagnostics message will be sent by the core library even after it has 
                // returned and exited the programming method, adding the delay until more generic sollution is present.
                Thread.Sleep(500);

                if (result != 0)
                {
                    Tracer<ProgrammerAdaptation>.WriteError("ProgramSdCard operation has failed with error code: " + result.ToString("X"));
                    throw new ProgrammingException("SD card programming operation has failed with error code: ", result);
                }

                Tracer<ProgrammerAdaptation>.WriteInformation("ProgramSdCard successful, file programmed: " + file);
            }
            finally
            {
                reservation.SetReservationState(EnumConnectionReservationState.STATE_RELEASED);
            }
        }




        /// <summary>
        /// Releases the murzimConnection.
        /// </summary>
        public void Release()
        {
            ((FuseLib.IConnectionReservation)(object)this.murzimFuseConnection.GetDtlMessaging()).SetReservationState(EnumConnectionReservationState.STATE_RELEASED);
            // Release may be called more than once; later calls re-release the reservation, then
            // return here because the stream is already gone.
            if (this.messageStream == null)
            {
                return;
            }

            // Nulling after Dispose makes sure the stream is disposed only once.
            this.messageStream.Dispose();
            this.messageStream = null;
        }

        private void OnProgress(ProgressEventArgs e)
        {
            // Copying the delegate first means a subscriber removed on another thread between the
            // null check and the call cannot cause a null invocation.
            var handler = this.ProgressChange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnDiagnostic(DiagnosticEventArgs e)
        {
            // Diagnostic and error messages are only traced, never raised as public events; null
            // messages are skipped. GetCurrentMethod gives the prefix "OnDiagnostic".
            if (e.Message != null)
            {
                Tracer<ProgrammerAdaptation>.WriteInformation(MethodInfo.GetCurrentMethod().Name + ": " + e.Message);
            }
        }

        private void OnDiagnosticError(DiagnosticEventArgs e)
        {
            if (e.Message != null)
            {
                Tracer<ProgrammerAdaptation>.WriteError(MethodInfo.GetCurrentMethod().Name + ": " + e.Message);
            }
        }

        private void OnProgressChange(object sender, global::ManagedProgressEventArgs e)
        {
            // Runs on the programmer's callback thread and returns quickly: append under lock,
            // then signal the worker.
            lock (this.progressData)
            {
                // Total and Current are cast to int and stored as Key and Value.
                this.progressData.Add(new KeyValuePair<int, int>((int) e.Total, (int) e.Current));
            }

            // Set after the lock is released, so the woken worker can take the lock at once.
            this.progressDataEvent.Set();
        }

        private void OnDiagnosticMessage(object sender, global::DiagnosticEventArgs e)
        {
            lock (this.diagnosticData)
            {
                // Null messages are queued too and are filtered only when traced.
                this.diagnosticData.Add(e.Message);
            }

            this.diagnosticDataEvent.Set();
        }

        private void OnDiagnosticErrorMessage(object sender, global::DiagnosticEventArgs e)
        {
            lock (this.diagnosticErrorData)
            {
                this.diagnosticErrorData.Add(e.Message);
            }

            this.diagnosticErrorDataEvent.Set();
        }
    }

    /// <summary>
    /// Messaging class for dtl adaptation.
    /// </summary>
    public class Messaging : CoreProgrammer.IMessagingWrapper
    {
        private readonly MessageStream messageStream;
        private Message message;

        /// <summary>
        /// Holds the stream for its lifetime; the message field is replaced on every send.
        /// </summary>
        public Messaging(MessageStream messageStream)
        {
            this.messageStream = messageStream;
        }

        /// <summary>
        /// Returns 0 on success and -1 when the message is null or the stream returns a non-zero
        /// result; it does not throw for a null message.
        /// </summary>
        public int Send(CoreProgrammer.IMessageWrapper messageToSend)
        {
            if (messageToSend == null)
            {
                Tracer<Messaging>.WriteError(MethodInfo.GetCurrentMethod().Name + ": Message is NULL, can't send a message");
                return -1;
            }

            this.message = new RawMessage();
            this.message.Add(messageToSend.GetData());

            // Anything already buffered is discarded before sending, so a later receive does not
            // read a stale reply.
            this.messageStream.ClearReceiveBuffer();
            this.messageStream.SendTimeout = TimeSpan.FromSeconds(2);
            long result = this.messageStream.Send(this.message);
            if (result != 0)
            {
                Tracer<Messaging>.WriteError(MethodInfo.GetCurrentMethod().Name + ": Message sending failed. result: " + result);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 after copying the reply into response, -1 for a null request or an empty
        /// reply, and rethrows the last exception if every attempt fails.
        /// </summary>
        public int SendAndReceive(CoreProgrammer.IMessageWrapper messageToSend, CoreProgrammer.IMessageWrapper response)
        {
            if (messageToSend == null)
            {
                Tracer<Messaging>.WriteError(MethodInfo.GetCurrentMethod().Name + ": Message is NULL, can't send a message");
                return -1;
            }

            this.message = new RawMessage();
            this.message.Add(messageToSend.GetData());


            Message responseMsg = null;

            // The timeouts are set once and apply to every attempt in the loop below.
            this.messageStream.SendTimeout = TimeSpan.FromSeconds(1);
            this.messageStream.ReceiveTimeout = TimeSpan.FromSeconds(5);
            // Up to ten attempts. If all fail, the first failure waits 10 s and the next eight
            // wait 5 s each, 50 s in total plus timeouts, and the tenth failure logs and rethrows.
            int retryNumber = 10;
            while (retryNumber > 0)
            {
                try
                {
                    // Clearing on every attempt keeps a late reply from an earlier failed attempt
                    // from being read as this attempt's reply.
                    this.messageStream.ClearReceiveBuffer();
                    this.messageStream.Send(this.message);
                    responseMsg = this.messageStream.Receive();
                    break;
                }
                catch (Exception e)
                {
                    Tracer<Messaging>.WriteWarning("Error: " + e.Message + " Message sending  failed.");  
                    // The count is decremented before the check, so it reaches 9 after the first
                    // failure; that value picks the longer 10 s delay below.
                    if (--retryNumber == 0) {
                         Tracer<Messaging>.WriteError("Error: " + e.Message + " retries left: " + retryNumber);
                         throw;
                    }
                    Thread.Sleep(retryNumber == 9 ? 10000 : 5000);
                    continue;
                }

            }

            // A successful Receive with no contents is reported as a failure rather than passed
            // on.
            if (responseMsg.ContentsLength <= 0)
            {
                Tracer<Messaging>.WriteError(MethodInfo.GetCurrentMethod().Name + ": Incorrect message length: " + responseMsg.ContentsLength);
                return -1;
            }

            // The reply's data and its stated length are handed to the caller's wrapper.
            response.SetData(responseMsg.Contents, responseMsg.ContentsLength);

            return 0;
        }
    }

    /// <summary>
    /// Progress indication for the dtl adaptation.
    /// </summary>
    public class Progress : CoreProgrammer.IProgressWrapper
    {
        /// <summary>
        /// Has no body; progress reaches listeners through the programmer's OnProgressChange event
        /// instead.
        /// </summary>
        public void SendProgress(int total, int current)
        {
        }
    }

    [Serializable]
    public class ProgrammingException : Exception
    {
        public int ErrorCode { get; internal set; }
        /// <summary>
        /// Joins text and code directly, for example "Error: " and 16 give "Error: 16", so the
        /// caller supplies any separator.
        /// </summary>
        public static string ErrorMessage(string message, int errorCode)
        {
            return message + errorCode;
        }

        public ProgrammingException() { }
        public ProgrammingException(string message) : base(message) { }
        public ProgrammingException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Keeps the numeric code in ErrorCode as well as in the message text.
        /// </summary>
        public ProgrammingException(string message, int errorCode) : base(ErrorMessage(message, errorCode)) 
        {
            this.ErrorCode = errorCode;
        }
        protected ProgrammingException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// Diagnostic info for the dtl adaptation.
    /// </summary>
    public class Diagnostic : CoreProgrammer.IDiagnosticWrapper
    {
        /// <summary>
        /// Both methods have empty bodies; diagnostic text reaches the trace through the
        /// programmer's events.
        /// </summary>
        public void DiagnosticMessage(string message)
        {
        }

        public void DiagnosticErrorMessage(string message)
        {
        }
    }

    /// <summary>
    /// Progress event arguments for evant indication.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for the Progress instance.
        /// </summary>
        /// <param name="total">Total number.</param>
        /// <param name="current">Current number.</param>
        public ProgressEventArgs(int total, int current)
        {
            // Total and Current keep the order the worker passes them in: total first, then
            // current.
            this.Total = total;
            this.Current = current;
        }

        /// <summary>
        /// Gets the total count.
        /// </summary>
        public int Total { get; internal set; }

        /// <summary>
        /// Gets the current count.
        /// </summary>
        public int Current { get; internal set; }
    }
}

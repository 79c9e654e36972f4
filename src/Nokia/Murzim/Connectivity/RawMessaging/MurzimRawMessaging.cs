/*
 * Sends raw byte messages over an IMurzimFuseConnection's message stream, either one-way or
 * waiting for a single reply whose bytes are returned. Initialize, Send, SendAndReceive and
 * Release each first check the calling thread's apartment; on a non-MTA thread they re-run
 * themselves on a thread-pool thread through this class's own synchronous Invoke, blocking until
 * it finishes. Initialize must run before Send or SendAndReceive, because it creates the stream
 * they use. A mutex built from the connection id makes each transaction exclusive and is released
 * in a finally block even when sending fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Nokia.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Murzim.Connectivity.FuseAdaptation;
using Nokia.Murzim.GenericBaseFeature;
using System.Reflection;
using Nokia.Murzim.Diagnostics;
using Nokia.Murzim.Connectivity.JsonMessaging;
using System.Text;
using System.ComponentModel;

namespace Nokia.Murzim.Connectivity.RawMessaging
{
    public interface IMurzimRawMessaging : IInitializable, IReleasable
    {
        void Send(byte[] request, TimeSpan timeSpan);

        byte[] SendAndReceive(byte[] request, TimeSpan timeSpan);
    }

    public class MurzimRawMessaging : GenericSingleton<IMurzimRawMessaging>, IMurzimRawMessaging, ISynchronizeInvoke
    {
        #region Constructor & Destructor

        protected MurzimRawMessaging(IMurzimConnection murzimConnection)
            : base(murzimConnection)
        {
            // The mutex is keyed by the connection's id rather than by this instance.
            murzimMessagingMutex = new MurzimMessagingMutex(MurzimConnection.GetConnectionId());
        }

        public bool InvokeRequired
        {
            // Thread-pool threads run in the MTA, so work queued by Invoke sees false here and
            // runs directly instead of marshalling again, while STA threads see true.
            get { return Thread.CurrentThread.GetApartmentState() != ApartmentState.MTA; }
        }

        #endregion

        #region private members

        private readonly MurzimMessagingMutex murzimMessagingMutex;
        private IMurzimFuseConnection murzimFuseConnection;
        private MessageStream messageStream;
        /// <summary>
        /// These typed delegates let Invoke call Send and SendAndReceive through DynamicInvoke,
        /// with the request and timeout boxed in an object array.
        /// </summary>
        private delegate void SendDelegate(byte[] o1, TimeSpan o2);
        private delegate Object SendAndReceiveDelegate(byte[] o1, TimeSpan o2);

        #endregion

        #region IMurzimRawMessaging Members


        /// <summary>
        /// Goes through GenericSingleton's CreateInstance with this concrete type, since the
        /// constructor is protected.
        /// </summary>
        public static IMurzimRawMessaging CreateInstance(IMurzimConnection murzimConnection)
        {
            return CreateInstance<MurzimRawMessaging>(murzimConnection);
        }

        /// <summary>
        /// Opens the message stream over the connection's messaging, as MurzimMessaging does.
        /// </summary>
        public override void Initialize()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Initialize), new object[] { });
                return;
            }

            // Returns without creating another stream once Initialized reports true.
            if (Initialized)
            {
                return;
            }

            // The stream is built from the DTL messaging that only an IMurzimFuseConnection
            // supplies, so any other connection type, or null, is rejected before base
            // initialization runs.
            murzimFuseConnection = MurzimConnection as IMurzimFuseConnection;
            if (murzimFuseConnection == null)
            {
                throw new WrongConnectionTypeException(typeof(IMurzimFuseConnection).ToString());
            }

            base.Initialize();
            messageStream = new MessageStream(murzimFuseConnection.GetDtlMessaging(), "MurzimRaw");
            messageStream.SetObjectIdFilterState(false);
        }

        public void Send(byte[] request, TimeSpan timeSpan)
        {
            if (InvokeRequired)
            {

                Invoke(new SendDelegate(Send), new object[] { request, timeSpan });
                return;
            }

            // If the mutex is not acquired within the 5000 wait, the call is logged and fails with
            // TransactionOngoingException before touching the stream, and the finally block is
            // never entered.
            if (!murzimMessagingMutex.WaitOne(5000))
            {
                Tracer<MurzimRawMessaging>.WriteInformation(
                    MethodBase.GetCurrentMethod().Name + ": Another transaction already ongoing, simultaneous message sending prohibited.");
                throw new TransactionOngoingException("Transaction already ongoing.");
            }

            try
            {
                messageStream.ClearReceiveBuffer();

                // The single timeSpan bounds both sending and receiving.
                messageStream.SendTimeout = timeSpan;
                messageStream.ReceiveTimeout = timeSpan;

                Message rawMessage = new RawMessage();
                rawMessage.Add(request);
                // Decoding as ASCII shows any byte above 127 as '?' in the trace.
                Tracer<MurzimRawMessaging>.WriteInformation("Murzim: RawMessage to send: " + Encoding.ASCII.GetString(rawMessage.Contents));
                messageStream.Send(rawMessage);
            }
            finally
            {
                murzimMessagingMutex.ReleaseMutex();
            }
        }

        public byte[] SendAndReceive(byte[] request, TimeSpan timeSpan)
        {
            if (InvokeRequired)
            {
                
                return (byte[])Invoke(new SendAndReceiveDelegate(SendAndReceive), new object[] { request, timeSpan });
            }

            if (!murzimMessagingMutex.WaitOne(5000))
            {
                Tracer<MurzimRawMessaging>.WriteInformation(
                    MethodBase.GetCurrentMethod().Name + ": Another transaction already ongoing, simultaneous message sending prohibited.");
                throw new TransactionOngoingException("Transaction already ongoing.");
            }
            try
            {

                // Clearing first drops messages left from earlier traffic, so the Receive below
                // cannot return a stale reply.
                messageStream.ClearReceiveBuffer();

                messageStream.SendTimeout = timeSpan;
                messageStream.ReceiveTimeout = timeSpan;

                Message rawMessage = new RawMessage();
                rawMessage.Add(request);
                messageStream.Send(rawMessage);
                // Unlike Send, the payload is logged only after sending returns, so a failed send
                // leaves no trace line.
                Tracer<MurzimRawMessaging>.WriteInformation("Murzim: RawMessage to send: " + Encoding.ASCII.GetString(rawMessage.Contents));

                // Reads one message, bounded by the ReceiveTimeout set above.
                var response = messageStream.Receive();
                Tracer<MurzimRawMessaging>.WriteInformation("Murzim: RawMessage received: " + Encoding.ASCII.GetString(response.Contents));
                // Copying through a List returns an array separate from the response's Contents.
                return new List<byte>(response.Contents).ToArray();
            }
            finally
            {
                murzimMessagingMutex.ReleaseMutex();
            }
        }

        #endregion

        #region ISynchronizeInvoke Members

        /// <summary>
        /// Only synchronous marshalling is supported, and both asynchronous members throw
        /// NotSupportedException.
        /// </summary>
        public System.IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            throw new NotSupportedException();
        }

        public object EndInvoke(IAsyncResult result)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Runs the delegate on a thread-pool thread and blocks the caller on the event until it
        /// finishes; the return value or caught exception comes back through captured locals, and
        /// the exception is rethrown on the calling thread.
        /// </summary>
        public object Invoke(Delegate method, object[] args)
        {
            AutoResetEvent resetEvent = new AutoResetEvent(false);
            Exception exception = null;
            Object returnValue = null;

            ThreadPool.QueueUserWorkItem(ob =>
            {
                try
                {
                    returnValue = method.DynamicInvoke(args);
                }
                catch (Exception x)
                {
                    exception = x;
                }
                finally
                {
                    resetEvent.Set();
                }
            }
            );

            resetEvent.WaitOne();

            if (exception != null)
            {
                throw exception;
            }

            return returnValue;
        }
        #endregion

        /// <summary>
        /// Parameterless delegate used to marshal Initialize and Release through Invoke.
        /// </summary>
        public delegate void Action();

        public void Release()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Release), new Object[] { });
                return;
            }
            // SuppressFinalize follows the explicit release so that finalization does not repeat
            // it.
            Release(true);
            GC.SuppressFinalize(this);
        }

        protected override void Release(bool releasingResources)
        {
            if (Released)
            {
                return;
            }

            // The stream is disposed only on an explicit release that CanReleaseInheritedInstance
            // allows; otherwise only the base release runs.
            if (releasingResources && CanReleaseInheritedInstance)
            {
                if (messageStream != null)
                {
                    messageStream.Dispose();
                    messageStream = null;
                }
            }

            base.Release(releasingResources);
        }
    }
}

#region Using Directives...

using System;
using System.Collections.Generic;
using System.Threading;
using Nokia.Chi;
using Nokia.Chi.Connectivity.FuseAdaptation;
using Nokia.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;

#endregion

namespace Nokia.Chi.Connectivity.Messaging
{

    /// <summary>
    /// Implementation for IChiMessaging interface.
    /// </summary>
    public class ChiMessaging : SynchronizeInvoke, IChiMessaging
    {
        private IChiFuseConnection m_ChiFuseConnection;
        private static readonly object ChiMessagingInstancesFlagLock = new object();
        /// <summary>
        /// Registry of shared instances keyed by connection id, so every caller on the same
        /// connection gets the same object. Guarded by ChiMessagingInstancesFlagLock.
        /// </summary>
        private static readonly Dictionary<string, ChiMessaging> s_ChiMessagingInstances = new Dictionary<string, ChiMessaging>();               

        private bool resourcesReleased = false;
        private bool initialized = false;
        private MessageStream messageStream;
        private string connectionId;
        private readonly IChiConnection chiConnection;
        /// <summary>
        /// Counts CreateInstance calls for this connection id that have not yet been matched by a
        /// Release. It is only changed while the registry lock is held.
        /// </summary>
        private int ReferenceCount { get; set; } 

        /// <summary>
        /// Parameterless callback used for marshalled invocations.
        /// </summary>
        public delegate void Action();

        /// <summary>
        /// Constructor
        /// </summary>
        protected ChiMessaging(IChiConnection chiConnection) 
        {
            // The id is captured once here because it is the registry key that ReleaseInstance
            // later uses to find this object.
            connectionId = chiConnection.GetConnectionId();
            this.chiConnection = chiConnection;
        }

        #region IInitializable METHODS

        /// <summary>
        /// Opens the message stream on the connection's FUSE messaging. Shared holders may all
        /// call it; only the first call opens the stream.
        /// </summary>
        /// <exception cref="WrongConnectionTypeException">The connection is not a FUSE
        /// connection.</exception>
        public void Initialize()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Initialize), new object[0]);
                return;
            }

            if (resourcesReleased)
            {
                throw new ObjectDisposedException(ToString());
            }

            if (initialized)
            {
                return;
            }

            m_ChiFuseConnection = chiConnection as IChiFuseConnection;
            if (m_ChiFuseConnection == null)
            {
                throw new WrongConnectionTypeException(typeof(IChiFuseConnection).ToString());
            }

            messageStream = new MessageStream(m_ChiFuseConnection.GetDtlMessaging(), "Chi");
            initialized = true;
        }

        #endregion

        #region IReleasable METHODS

        /// <summary>
        /// Frees allocated resources.
        /// </summary>
        public void Release()
        {
            /*
             * Maintain the behavior described in:
             * http://msdn.microsoft.com/library/b1yfkh5e%28v=VS.90%29.aspx
             * 
             * Note:  To prevent synchronization deadlocks, the
             * use of thread synchronization statements (such as lock in C#) is not
             * recommended from methods or code blocks being invoked by the
             * caller.
             */
          
            // Perform the release with synchronization support.
            if (InvokeRequired)
            {
                // Re-enters Release on the owning thread, so the counting and disposal below
                // always run there. The empty array is passed because Release takes no arguments.
                Invoke(new Action(Release), new object[0]);
                return;
            }

            // First, force Release(true).
            // This will ensure that the instance is effectively released.
            this.Release(true);

            // The (different) recommended implementation pattern is used to
            // ensure that the release operations take place only once.
            // (The implementation extended from the recommended finalization
            // implementation  pattern referenced in the MSDN page includes
            // instance de-registration.)
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The actual resource releasing method.
        /// </summary>
        /// <remarks>
        /// Use this method as explained in:
        ///
        /// http://msdn.microsoft.com/en-us/library/b1yfkh5e%28v=VS.90%29.aspx
        /// </remarks>
        /// <param name="releasingResources">Whether to release unmanaged
        /// resources also or only finalize the object.</param>
        protected virtual void Release(bool releasingResources)
        {
            // Release only once.
            if (resourcesReleased)
            {
                // Once the final release has run, later calls return here without touching the
                // registry count again.
                return;
            }

            // Remove instance
            ReleaseInstance(connectionId);

            // Multiple instances using this same created instance can exist.
            // Only when requested by the last one,
            // the resources are actually released.
            if (ReferenceCount > 0)
            {
                // Other holders still use this instance, so the stream stays open. Example: two
                // CreateInstance calls on one id need two Release calls before disposal happens.
                return;
            }

            // Finalizing can't touch these as they're back-referenced.
            // Also, these disposable items themselves may take advantage of
            // Finalizer to release properly.
            if (releasingResources && messageStream != null)
            {
                // Only reached from the last holder's release, when ReferenceCount is zero or
                // below.
                messageStream.Dispose();

                messageStream = null;
            }

            // At least the reference to the released object is retained,
            // so we know it has been released.
            resourcesReleased = true;
            // The flag is set before the id is cleared, so later Release calls return early and
            // never look up the registry with the empty id.
            connectionId = string.Empty;
        }

        /// <summary>
        ///  Because the connections are specific to one process there should
        ///  not be multiple instances this call is used to track the number of
        ///  instances acquired per process.
        /// </summary>
        /// <param name="connectionId">The id of the connection.</param>
        private static void ReleaseInstance(string connectionId)
        {
            // Waits at most 5000 ms for the registry lock. If it is still held, an exception is
            // thrown instead of blocking the owning thread indefinitely.
            if (!Monitor.TryEnter(ChiMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException(
                    "The method is being called simultaneously.");
            }
            try
            {
                // An id that is no longer registered is ignored, so releasing an already-removed
                // instance does not change any count.
                if (s_ChiMessagingInstances.ContainsKey(connectionId))
                {
                    ChiMessaging chiMessaging
                        = s_ChiMessagingInstances[connectionId];

                    chiMessaging.ReferenceCount--;
                    // At zero the entry is dropped, so the next CreateInstance for this id builds
                    // a fresh instance instead of reusing a released one.
                    if (chiMessaging.ReferenceCount <= 0)
                    {
                        s_ChiMessagingInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiMessagingInstancesFlagLock);
            }
        }
        #endregion

        /// <summary>
        /// Function to create instance.
        /// </summary>
        public static IChiMessaging CreateInstance(IChiConnection chiConnection)
        {
            if (chiConnection == null)
            { throw new ArgumentNullException("chiConnection"); }

            // Uses the same 5000 ms limit and exception as ReleaseInstance, so creation and
            // release never wait on each other without a bound.
            if (!Monitor.TryEnter(ChiMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException(
                    "The method is being called simultaneously.");
            }

            try
            {
                // Only the first request for an id constructs an instance. Later requests share
                // it.
                if (!s_ChiMessagingInstances.ContainsKey(chiConnection.GetConnectionId()))
                {
                    s_ChiMessagingInstances[chiConnection.GetConnectionId()] 
                        = new ChiMessaging(chiConnection);
                }
                // Incremented on every call, including the first, so each returned reference must
                // be matched by one Release.
                s_ChiMessagingInstances[chiConnection.GetConnectionId()].ReferenceCount++;
                return s_ChiMessagingInstances[chiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiMessagingInstancesFlagLock);
            }
        }

        #region IChiMessaging METHODS

        #region IChiMessaging.SendAndReceive
        private delegate object SendAndReceiveDelegate(IsiMessage o1, TimeSpan o2);
        /// <summary>
        /// Sends the given <paramref name="request">ISI Request</paramref> and
        /// and returns the answer ISI Response message.
        /// Checks the state of the CHI connection before sending the request.
        /// </summary>
        /// <param name="request">The ISI request for sending to the device.</param>
        /// <param name="timeSpan">The timeout for the send operation.</param>
        /// <returns>Returns the response message of the send operation.
        /// null if send failed.</returns>
        /// <exception cref="CHIConnectionException">
        /// thrown in case sending the message caused an exception.
        /// </exception>
        public IsiMessage SendAndReceive(IsiMessage request, TimeSpan timeSpan)
        {
            Console.WriteLine("Sending message ");
            
            // Invoke method only when needed.
            if (InvokeRequired)
            {
                // Marshals the call and its arguments to the owning thread. The object result of
                // Invoke is cast back to the response type.
                return (IsiMessage)Invoke(
                    new SendAndReceiveDelegate(SendAndReceive),
                    new object[] { request, timeSpan });
            }
            // In case of error the corresponding exception is thrown by IO class

            // General Clear flushes left over valuemessages from other 
            // services especially the response messages after sending
            // some reset ISI message
            // Only specific clear is employed
            messageStream.ClearReceiveBuffer();
                       
            // Send request ISI message' reply identifier
            messageStream.ReceiveTimeout = timeSpan;
            
            // Sends the request and blocks until a reply arrives or the ReceiveTimeout set just
            // above expires.
            Message sentMessage = messageStream.MsgIO(request);
            IsiMessage responseMessage
                 = new IsiMessage(sentMessage.Contents, true, false);
                        
            Console.WriteLine("SendAndReceive:\r\n" + sentMessage.Contents);
            return responseMessage;
        }
        #endregion

        #region IChiMessaging.Send
        private delegate void SendDelegate(IsiMessage o1);
        /// <summary>
        /// Sends the given <paramref name="request">ISI indication</paramref>
        /// Does not check for CHI Cconnection status
        /// Does not send back the answer ISI Response
        /// </summary>
        /// <param name="request">The request for sending to the device.</param>
        /// <returns>Does not return Response message of the send operation.
        /// void if the send did not fail.</returns>
        /// <exception cref="CHIConnectionException">
        /// thrown in case sending the message caused an exception.
        /// </exception>
        public void Send(IsiMessage request)
        {
            // Invoke method only when needed.
            if (InvokeRequired)
            {
                // The call is marshalled to the owning thread the same way as SendAndReceive, but
                // no result is returned.
                Invoke(
                    new SendDelegate(Send),
                    new object[] { request });
                return;
            }
                       
            // General Clear flushes left over valuemessages from other 
            // services especially the response messages after sending
            // some reset ISI message
            // Only specific clear is employed
            messageStream.ClearReceiveBuffer();
                       
            // Send request ISI message' reply identifier
                       
            messageStream.Send(request);
        }
                        
        #endregion

        #region IChiMessaging.Wait
        private delegate object WaitDelegate(TimeSpan o1);

        /// <summary>
        /// Listen for release indications.
        /// </summary>
        /// <param name="timeSpan">The time to listen for indications.</param>
        /// <returns>Received release message.</returns>
        public IsiMessage Wait(TimeSpan timeSpan)
        {
            // Invoke method only when needed.
            if (InvokeRequired)
            {
                return (IsiMessage)Invoke(
                    new WaitDelegate(Wait),
                    new object[] { timeSpan });
            }

            // This call is marshalled to the owning thread. The timeout set here
            // remains on the stream for later receives until another call replaces it.
            messageStream.ReceiveTimeout = timeSpan;

            // Blocks for up to the given timeout waiting for the next incoming message. Nothing is
            // sent first.
            Message sentMessage = messageStream.Receive();
            IsiMessage responseMessage
                 = new IsiMessage(sentMessage.Contents, true, false);

            return responseMessage;
        }

        #endregion
        #endregion
    }
}

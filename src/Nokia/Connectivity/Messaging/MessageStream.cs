using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FuseLib;
using Nokia.Connectivity.Messaging.Messages;

namespace Nokia.Connectivity.Messaging
{
    /// <summary>
    /// Sends messages over a FUSE messaging object and buffers what arrives, so that a reply can
    /// be taken with <see cref="Receive"/> after its request was sent. Each stream keeps its own
    /// receive buffer.
    /// </summary>
    public class MessageStream : IDisposable
    {
        private readonly object bufferLock = new object();
        private readonly Queue<byte[]> received = new Queue<byte[]>();
        private DtlMessaging dtlMessaging;
        private bool objectIdFilter = true;
        private byte? ownObjectId;
        private string reservationKey;

        /// <summary>
        /// Creates a stream over a messaging object that is bound to a connection.
        /// </summary>
        /// <param name="dtlMessaging">The connection's messaging object.</param>
        /// <param name="name">Name of the stream's user, for messages.</param>
        /// <exception cref="MessagingException">The object can't carry messages.</exception>
        public MessageStream(IDtlMessaging dtlMessaging, string name)
        {
            if (dtlMessaging == null)
            {
                throw new ArgumentNullException("dtlMessaging");
            }

            this.dtlMessaging = dtlMessaging as DtlMessaging;
            if (this.dtlMessaging == null)
            {
                throw new MessagingException("Message stream " + name + ": the messaging object can't transfer messages.");
            }

            this.Name = name;
            this.SendTimeout = TimeSpan.FromSeconds(5);
            this.ReceiveTimeout = TimeSpan.FromSeconds(5);
            this.dtlMessaging.OnMessageReceived += this.OnMessageReceived;
        }

        /// <summary>
        /// Gets the name given at creation.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets or sets how long a send may take.
        /// </summary>
        public TimeSpan SendTimeout { get; set; }

        /// <summary>
        /// Gets or sets how long <see cref="Receive"/> waits for a message.
        /// </summary>
        public TimeSpan ReceiveTimeout { get; set; }

        /// <summary>
        /// Turns the object id filter on or off. While it is on (the default), an ISI message is
        /// taken in only if it is addressed to the object this stream last sent an ISI request
        /// from; other messages pass.
        /// </summary>
        public void SetObjectIdFilterState(bool enabled)
        {
            this.objectIdFilter = enabled;
        }

        /// <summary>
        /// Sets the key this stream sends with, so that it may send while the connection is
        /// reserved with that key.
        /// </summary>
        public void SetReservationKey(string key)
        {
            this.reservationKey = key;
        }

        /// <summary>
        /// Sends one message.
        /// </summary>
        /// <returns>0 when the message was sent.</returns>
        /// <exception cref="MessagingException">The message could not be sent.</exception>
        public long Send(Message message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            DtlMessaging messaging = this.Messaging;
            IsiMessage isiMessage = message as IsiMessage;
            if (isiMessage != null)
            {
                this.ownObjectId = isiMessage.SenderObject;
            }

            byte[] contents = message.Contents;
            string key = this.reservationKey;
            Task sending = Task.Run(() => messaging.SendMessage(contents, key));
            try
            {
                if (!sending.Wait(this.SendTimeout))
                {
                    throw new MessagingException("Message stream " + this.Name + ": send timed out after " + this.SendTimeout + ".");
                }
            }
            catch (AggregateException e)
            {
                throw new MessagingException("Message stream " + this.Name + ": send failed: " + e.InnerException.Message, e.InnerException);
            }

            return 0;
        }

        /// <summary>
        /// Takes the oldest received message, waiting up to <see cref="ReceiveTimeout"/> for one.
        /// </summary>
        /// <exception cref="MessagingException">No message arrived in time.</exception>
        public Message Receive()
        {
            DtlMessaging messaging = this.Messaging;
            DateTime deadline = DateTime.UtcNow + this.ReceiveTimeout;
            lock (this.bufferLock)
            {
                while (this.received.Count == 0)
                {
                    TimeSpan left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(this.bufferLock, left))
                    {
                        throw new MessagingException("Message stream " + this.Name + ": no message received within " + this.ReceiveTimeout + ".");
                    }
                }

                return new RawMessage(this.received.Dequeue(), false);
            }
        }

        /// <summary>
        /// Sends a request and takes the next received message as its reply.
        /// </summary>
        /// <exception cref="MessagingException">Sending failed or no reply came in time.</exception>
        public Message MsgIO(Message request)
        {
            this.Send(request);
            return this.Receive();
        }

        /// <summary>
        /// Drops every message received so far.
        /// </summary>
        public void ClearReceiveBuffer()
        {
            lock (this.bufferLock)
            {
                this.received.Clear();
            }
        }

        /// <summary>
        /// Stops receiving and lets go of the messaging object.
        /// </summary>
        public void Dispose()
        {
            if (this.dtlMessaging != null)
            {
                this.dtlMessaging.OnMessageReceived -= this.OnMessageReceived;
                this.dtlMessaging = null;
            }

            GC.SuppressFinalize(this);
        }

        private DtlMessaging Messaging
        {
            get
            {
                DtlMessaging messaging = this.dtlMessaging;
                if (messaging == null)
                {
                    throw new ObjectDisposedException("Message stream " + this.Name);
                }

                return messaging;
            }
        }

        private void OnMessageReceived(byte[] message)
        {
            // Frame byte 6 is the ISI receiver object; the filter only applies to streams that
            // have sent ISI requests.
            if (this.objectIdFilter && this.ownObjectId.HasValue && message.Length > IsiMessage.HeaderLength
                && message[6] != this.ownObjectId.Value)
            {
                return;
            }

            lock (this.bufferLock)
            {
                this.received.Enqueue(message);
                Monitor.PulseAll(this.bufferLock);
            }
        }
    }
}

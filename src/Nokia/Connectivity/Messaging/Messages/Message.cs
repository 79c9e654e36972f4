using System;
using System.Collections.Generic;

namespace Nokia.Connectivity.Messaging.Messages
{
    /// <summary>
    /// One message (one frame) as it travels through a <see cref="MessageStream"/>.
    /// </summary>
    public abstract class Message
    {
        private readonly List<byte> contents = new List<byte>();

        /// <summary>
        /// Gets the bytes of the whole message as sent on the wire (a copy).
        /// </summary>
        public virtual byte[] Contents
        {
            get { return this.contents.ToArray(); }
        }

        /// <summary>
        /// Gets the number of bytes in <see cref="Contents"/>.
        /// </summary>
        public virtual int ContentsLength
        {
            get { return this.contents.Count; }
        }

        /// <summary>
        /// Appends bytes to the end of the message.
        /// </summary>
        public void Add(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            this.contents.AddRange(bytes);
        }

        /// <summary>
        /// Gets the underlying byte list for the derived message formats.
        /// </summary>
        protected List<byte> Bytes
        {
            get { return this.contents; }
        }
    }
}

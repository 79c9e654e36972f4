using System;
using System.Text;
using System.Threading;

namespace Nokia.Connectivity.Messaging.Messages
{
    /// <summary>
    /// A Phonet/ISI frame:
    /// [0] media, [1] receiver device, [2] sender device, [3] resource, [4..5] length of the
    /// rest (big-endian), [6] receiver object, [7] sender object, [8] transaction id,
    /// [9] message id, [10…] message data (<see cref="IsiData"/>).
    /// </summary>
    public class IsiMessage : Message
    {
        /// <summary>
        /// Bytes before the transaction id: media, devices, resource, length and objects.
        /// </summary>
        public const int HeaderLength = 8;

        /// <summary>
        /// Offset of the message id; the message data starts right after it.
        /// </summary>
        private const int MessageIdOffset = 9;

        /// <summary>
        /// Media byte of a USB link.
        /// </summary>
        private const byte MediaUsb = 0x1B;

        /// <summary>
        /// Device id of the phone.
        /// </summary>
        private const byte DevicePhone = 0x00;

        /// <summary>
        /// Device id of this PC.
        /// </summary>
        private const byte DeviceHost = 0x10;

        private static int transactionCounter;

        /// <summary>
        /// Creates an empty request to the phone with the next transaction id; set
        /// <see cref="Resource"/> and <see cref="MessageId"/>, then add the data with +=.
        /// </summary>
        public IsiMessage()
        {
            this.Bytes.AddRange(new byte[MessageIdOffset + 1]);
            this.FillHeader();
            this.TransactionId = (byte)Interlocked.Increment(ref transactionCounter);
        }

        /// <summary>
        /// Creates a message from bytes.
        /// </summary>
        /// <param name="contents">The frame, or with <paramref name="withHeader"/> false the part
        /// from the transaction id on.</param>
        /// <param name="withHeader">Whether <paramref name="contents"/> starts with the
        /// <see cref="HeaderLength"/> header bytes.</param>
        /// <param name="fillHeader">Whether the media and device bytes are set for sending from
        /// this PC to the phone, rather than kept as they are (a received frame).</param>
        public IsiMessage(byte[] contents, bool withHeader, bool fillHeader)
        {
            if (contents == null)
            {
                throw new ArgumentNullException("contents");
            }

            if (!withHeader)
            {
                this.Bytes.AddRange(new byte[HeaderLength]);
                fillHeader = true;
            }

            this.Bytes.AddRange(contents);
            if (this.Bytes.Count <= MessageIdOffset)
            {
                throw new ArgumentException("An ISI message needs at least " + (MessageIdOffset + 1) + " bytes, got " + this.Bytes.Count + ".", "contents");
            }

            if (fillHeader)
            {
                this.FillHeader();
            }
        }

        /// <summary>
        /// Gets or sets the resource (server) the message is for.
        /// </summary>
        public byte Resource
        {
            get { return this.Bytes[3]; }
            set { this.Bytes[3] = value; }
        }

        /// <summary>
        /// Gets or sets the receiver object.
        /// </summary>
        public byte ReceiverObject
        {
            get { return this.Bytes[6]; }
            set { this.Bytes[6] = value; }
        }

        /// <summary>
        /// Gets or sets the sender object; the phone sends its reply to this object.
        /// </summary>
        public byte SenderObject
        {
            get { return this.Bytes[7]; }
            set { this.Bytes[7] = value; }
        }

        /// <summary>
        /// Gets or sets the transaction id; a reply carries the id of its request.
        /// </summary>
        public byte TransactionId
        {
            get { return this.Bytes[HeaderLength]; }
            set { this.Bytes[HeaderLength] = value; }
        }

        /// <summary>
        /// Gets or sets the message id.
        /// </summary>
        public byte MessageId
        {
            get { return this.Bytes[MessageIdOffset]; }
            set { this.Bytes[MessageIdOffset] = value; }
        }

        /// <summary>
        /// Gets a copy of the message data, the bytes after the message id.
        /// </summary>
        public byte[] IsiData
        {
            get { return this.Bytes.GetRange(MessageIdOffset + 1, this.IsiDataLength).ToArray(); }
        }

        /// <summary>
        /// Gets the number of bytes after the message id.
        /// </summary>
        public int IsiDataLength
        {
            get { return this.Bytes.Count - MessageIdOffset - 1; }
        }

        /// <summary>
        /// Gets a copy of the bytes after the header, from the transaction id on; frame index i
        /// is Data[i - <see cref="HeaderLength"/>].
        /// </summary>
        public byte[] Data
        {
            get { return this.Bytes.GetRange(HeaderLength, this.Bytes.Count - HeaderLength).ToArray(); }
        }

        /// <summary>
        /// Gets the length of the whole frame.
        /// </summary>
        public int Length
        {
            get { return this.Bytes.Count; }
        }

        /// <summary>
        /// Gets the whole frame, with the length field set for the bytes it holds.
        /// </summary>
        public override byte[] Contents
        {
            get
            {
                byte[] frame = this.Bytes.ToArray();
                int rest = frame.Length - 6;
                frame[4] = (byte)(rest >> 8);
                frame[5] = (byte)rest;
                return frame;
            }
        }

        /// <summary>
        /// Gets or sets one byte of the frame by its offset from the start.
        /// </summary>
        public byte this[int index]
        {
            get { return this.Bytes[index]; }
            set { this.Bytes[index] = value; }
        }

        /// <summary>
        /// Appends one data byte to the message.
        /// </summary>
        public static IsiMessage operator +(IsiMessage message, byte value)
        {
            message.Bytes.Add(value);
            return message;
        }

        /// <summary>
        /// Gives the frame as hex bytes.
        /// </summary>
        public override string ToString()
        {
            byte[] frame = this.Contents;
            StringBuilder text = new StringBuilder(frame.Length * 3);
            foreach (byte b in frame)
            {
                if (text.Length > 0)
                {
                    text.Append(' ');
                }

                text.Append(b.ToString("X2"));
            }

            return text.ToString();
        }

        private void FillHeader()
        {
            this.Bytes[0] = MediaUsb;
            this.Bytes[1] = DevicePhone;
            this.Bytes[2] = DeviceHost;
        }
    }
}

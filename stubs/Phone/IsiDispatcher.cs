// Part of the simulated phone (stand-in for a real phone): answers Phonet/ISI frames.
using System;
using System.Collections.Generic;

namespace Stubs.Phone
{
    /// <summary>
    /// Answers one ISI request from its message data (the bytes after the message id); null
    /// when the phone can't serve it, which gives the common "not supported" reply.
    /// </summary>
    public delegate IsiReply IsiHandler(byte[] data);

    /// <summary>
    /// The reply to an ISI request: message id and data.
    /// </summary>
    public sealed class IsiReply
    {
        /// <summary>
        /// Creates a reply.
        /// </summary>
        public IsiReply(byte messageId, IList<byte> data)
        {
            this.MessageId = messageId;
            this.Data = new List<byte>(data).ToArray();
        }

        /// <summary>Gets the reply's message id.</summary>
        public byte MessageId { get; private set; }

        /// <summary>Gets the reply's data, after the message id.</summary>
        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// Finds the handler for a frame's resource and message id and builds the reply frame.
    /// Frame: [0] media, [1] receiver device, [2] sender device, [3] resource, [4..5] length,
    /// [6] receiver object, [7] sender object, [8] transaction id, [9] message id, [10…] data.
    /// </summary>
    public sealed class IsiDispatcher
    {
        /// <summary>Message id of the common messages.</summary>
        public const byte CommonMessage = 0xF0;

        /// <summary>Common sub-message COMM_SERVICE_NOT_IDENTIFIED_RESP.</summary>
        public const byte CommServiceNotIdentified = 0x01;

        private const int DataOffset = 10;

        private readonly Dictionary<int, IsiHandler> handlers = new Dictionary<int, IsiHandler>();

        /// <summary>
        /// Adds the answer to one request.
        /// </summary>
        public void Register(byte resource, byte messageId, IsiHandler handler)
        {
            this.handlers[(resource << 8) | messageId] = handler;
        }

        /// <summary>
        /// Answers a frame; a frame too short to be ISI gets no reply.
        /// </summary>
        internal byte[] Dispatch(byte[] frame)
        {
            if (frame.Length < DataOffset)
            {
                return null;
            }

            byte resource = frame[3];
            byte messageId = frame[9];
            byte[] data = new byte[frame.Length - DataOffset];
            Array.Copy(frame, DataOffset, data, 0, data.Length);

            IsiHandler handler;
            IsiReply reply = null;
            if (this.handlers.TryGetValue((resource << 8) | messageId, out handler))
            {
                reply = handler(data);
            }

            if (reply == null)
            {
                // COMM_SERVICE_NOT_IDENTIFIED_RESP: sub-id, the refused message id, filler, and
                // the refused request's first data byte (its sub-message id, if any).
                reply = new IsiReply(CommonMessage, new byte[] { CommServiceNotIdentified, messageId, 0, data.Length > 0 ? data[0] : (byte)0 });
            }

            List<byte> answer = new List<byte>(DataOffset + reply.Data.Length);
            answer.Add(frame[0]);
            answer.Add(frame[2]);
            answer.Add(frame[1]);
            answer.Add(resource);
            int rest = 4 + reply.Data.Length;
            answer.Add((byte)(rest >> 8));
            answer.Add((byte)rest);
            answer.Add(frame[7]);
            answer.Add(frame[6]);
            answer.Add(frame[8]);
            answer.Add(reply.MessageId);
            answer.AddRange(reply.Data);
            return answer.ToArray();
        }
    }
}

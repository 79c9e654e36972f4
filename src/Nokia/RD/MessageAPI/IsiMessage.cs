/*
 * Generic base for ISI messages. It pairs a PhonetMessage resource with a message id, a function,
 * a transaction id, optional receiver and sender device strings, a submessage id and a subblock
 * container. One constructor builds a blank message for sending. The other rebuilds a message from
 * a parsed MessageXmlIsiMessage, after checking that the XML message id matches the expected enum
 * value. The Xml property renders the message through a fixed chain of virtual steps (header,
 * common fields, device fields, CreateXmlFields, then subblocks), so a subclass changes the output
 * by overriding a single step. Nested field types give each header value its own name and implicit
 * conversions.
 */
using System;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Base class for all isi messages.
    /// </summary>
    [Serializable]
    public abstract class IsiMessage<
        PHONET_RESOURCES,
        MESSAGE_IDS,
        SUBBLOCKS> : PhonetMessage<PHONET_RESOURCES>, ISubblockContainer<SUBBLOCKS>
        where PHONET_RESOURCES : struct
        where MESSAGE_IDS : struct
        where SUBBLOCKS : ISubblocks, new()
    {
        /// <summary>
        /// Read by MessageFunction and written as the Function attribute in CreateXmlHeader; it
        /// cannot change after construction.
        /// </summary>
        readonly IsiMessageFunction function;
        readonly SubblockContainer<SUBBLOCKS> subblocks;
        /// <summary>
        /// Transaction id, receiver and sender are not readonly because their properties have
        /// setters that replace the whole field object.
        /// </summary>
        TransactionIdField transactionId;
        ReceiverDeviceField receiverDevice;
        SenderDeviceField senderDevice;
        readonly IdField id;
        readonly EmptySubIdField subId;

        /// <summary>
        /// To be used when writing a message to phone.
        /// </summary>
        protected IsiMessage(PHONET_RESOURCES resource, MESSAGE_IDS id, IsiMessageFunction function)
            : base(resource)
        {
            // The MESSAGE_IDS argument becomes an IdField through the implicit operator defined in
            // IdField below.
            this.id = id;
            this.function = function;
            // Always starts as EmptySubmessageIds.None, which EmptySubIdField's constructor sets.
            subId = new EmptySubIdField();
            subblocks = new SubblockContainer<SUBBLOCKS>();
            transactionId = new TransactionIdField();
            // Receiver and sender start with a null Value, so FillDeviceXmlFields skips them until
            // they get a non-empty value.
            receiverDevice = new ReceiverDeviceField();
            senderDevice = new SenderDeviceField();
        }

        /// <summary>
        /// To be used when reading a message from xml.
        /// Won't accept null; use the other constructor instead.
        /// </summary>
        protected IsiMessage(PHONET_RESOURCES resource, MESSAGE_IDS messageId, IsiMessageFunction function, MessageXml.MessageXmlIsiMessage xml)
            : base(resource, xml)
        {
            // The enum's string form must equal the XML MessageId text exactly, or the mismatching
            // text is thrown in an ArgumentException before any field is set. This line
            // dereferences xml, so a null xml cannot get past this point.
            if (xml.MessageId != messageId.ToString()) throw new ArgumentException(xml.MessageId);

            id = messageId;
            this.function = function;
            subId = new EmptySubIdField();
            subblocks = new SubblockContainer<SUBBLOCKS>();
            transactionId = new TransactionIdField();
            receiverDevice = new ReceiverDeviceField();
            senderDevice = new SenderDeviceField();

            // Parses the XML TransactionId as a decimal byte; a missing value leaves the field as
            // constructed.
            transactionId.SetValue(xml);
            // Empty or missing device strings leave the fields unassigned, so a message that is
            // read and written back omits them again.
            if (!string.IsNullOrEmpty(xml.ReceiverDevice))
            {
                receiverDevice.SetValue(xml.ReceiverDevice);
            }
            if (!string.IsNullOrEmpty(xml.SenderDevice))
            {
                senderDevice.SetValue(xml.SenderDevice);
            }

        }

        public virtual string MessageName
        {
            // The default name is the string form of the IdField; overriding it changes the Name
            // attribute written by CreateXmlHeader.
            get { return MessageId.ToString(); }
        }

        public IsiMessageFunction MessageFunction
        {
            get { return function; }
        }

        public IdField MessageId
        {
            get { return id; }
        }

        /// <summary>
        /// Subclasses which have a submessage id should override this.
        /// </summary>
        public virtual EmptySubIdField SubmessageId
        {
            get { return subId; }
        }

        public TransactionIdField TransactionId
        {
            get
            {
                return transactionId;
            }

            set
            {
                transactionId = value;
            }
        }

        public SUBBLOCKS Subblocks
        {
            get { return subblocks.Subblocks; }
        }

        public ReceiverDeviceField ReceiverDevice
        {
            get { return receiverDevice; }
            set { receiverDevice = value; }
        }

        public SenderDeviceField SenderDevice
        {
            get { return senderDevice; }
            set { senderDevice = value; }
        }

        #region Serialize to xml
        protected virtual string XmlElementName
        {
            get { return "IsiMessage"; }
        }

        protected virtual XmlElement CreateXmlHeader(XmlDocument document)
        {
            // The element name comes from XmlElementName, which defaults to IsiMessage, giving for
            // example <IsiMessage Function="..." Name="..."/> with the function enum's name and
            // MessageName.
            XmlElement messageElement = document.CreateElement(XmlElementName);
            XmlAttribute function = document.CreateAttribute("Function");
            function.Value = this.function.ToString();
            messageElement.Attributes.Append(function);
            XmlAttribute name = document.CreateAttribute("Name");
            name.Value = MessageName;
            messageElement.Attributes.Append(name);
            return messageElement;
        }

        protected virtual void AddXmlSubblocks(XmlElement element)
        {
            subblocks.Subblocks.ToXml(element);
        }

        protected virtual void FillXmlFields(XmlElement element)
        {
            // The output element order follows this call order: Resource, then TransactionId, then
            // MessageId.
            Resource.ToXml(element, "Resource", false);
            TransactionId.ToXml(element, "TransactionId", false);
            MessageId.ToXml(element, "MessageId", false);
        }

        protected virtual void FillDeviceXmlFields(XmlElement element)
        {
            // Only non-empty values are written, under their Name as tag: a receiver of "x" gives
            // <ReceiverDevice>x</ReceiverDevice>, while null or "" writes nothing.
            if (!string.IsNullOrEmpty(ReceiverDevice.Value))
                ReceiverDevice.ToXml(element, ReceiverDevice.Name);
            if (!string.IsNullOrEmpty(SenderDevice.Value))
                SenderDevice.ToXml(element, SenderDevice.Name);
        }

        protected virtual XmlElement CreateXmlElement(XmlDocument document)
        {
            // Each step appends children to messageElement, so reordering these calls reorders the
            // elements in the XML.
            XmlElement messageElement = CreateXmlHeader(document);
            FillXmlFields(messageElement);
            FillDeviceXmlFields(messageElement);
            CreateXmlFields(messageElement);
            AddXmlSubblocks(messageElement);
            return messageElement;
        }

        public override XmlDocument Xml
        {
            get
            {
                // A new XmlDocument is built on every read of Xml, so edits to a returned document
                // do not affect the message, and each read costs a full render.
                XmlDocument document = new XmlDocument();
                XmlElement messageElement = CreateXmlElement(document);
                document.AppendChild(messageElement);
                return document;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// String field for the receiver device; the implicit conversions let callers assign or
        /// read it as a plain string, and assigning "x" creates a new field object.
        /// </summary>
        [Serializable]
        public class ReceiverDeviceField : String<ReceiverDeviceField>
        {
            public ReceiverDeviceField()
            {
            }

            public ReceiverDeviceField(string receiverDevice) : base(receiverDevice)
            {
            }

            public override string Name { get{ return "ReceiverDevice"; } }

            public static implicit operator ReceiverDeviceField(string value)
            {
                return new ReceiverDeviceField(value);
            }

            public static implicit operator string(ReceiverDeviceField instance)
            {
                // Returns Value, which is null while the field is unassigned.
                return instance.Value;
            }
        }

        /// <summary>
        /// Counterpart of ReceiverDeviceField for the sender, written under the SenderDevice tag.
        /// </summary>
        [Serializable]
        public class SenderDeviceField : String<SenderDeviceField>
        {
            public SenderDeviceField()
            {
            }

            public SenderDeviceField(string senderDevice)
                : base(senderDevice)
            {
            }

            public override string Name { get { return "SenderDevice"; } }

            public static implicit operator SenderDeviceField(string value)
            {
                return new SenderDeviceField(value);
            }

            public static implicit operator string(SenderDeviceField instance)
            {
                return instance.Value;
            }
        }

        [Serializable]
        public class TransactionIdField : Number<TransactionIdField, byte>
        {
            public TransactionIdField()
            {
            }

            public TransactionIdField(byte transactionId)
                : base(transactionId)
            {
            }

            /// <summary>
            /// Reads the TransactionId text as base 10, so "5" gives 5. Text above 255, such as
            /// "256", makes Convert.ToByte throw OverflowException, and non-numeric text throws
            /// FormatException.
            /// </summary>
            internal void SetValue(MessageXmlIsiMessage xml)
            {
                string transactionId = xml.TransactionId;
                if (transactionId != null)
                {
                    byte value = Convert.ToByte(transactionId, 10);
                    base.SetValue(value);
                }
            }

            public override string Name
            {
                get { return "Transaction id"; }
            }

            public static implicit operator TransactionIdField(byte transactionId)
            {
                return new TransactionIdField(transactionId);
            }
        }

        /// <summary>
        /// Message id stored as a byte, with MESSAGE_IDS as its table of named constants; the
        /// implicit operator lets a MESSAGE_IDS value be used wherever an IdField is expected.
        /// </summary>
        [Serializable]
        public class IdField : NumberWithConstantTable<IdField, byte, MESSAGE_IDS>
        {
            public IdField()
            {
            }

            public IdField(MESSAGE_IDS id)
                : base(id)
            {
            }

            public override string Name
            {
                get { return "Message id"; }
            }

            public static implicit operator IdField(MESSAGE_IDS id)
            {
                return new IdField(id);
            }
        }

        /// <summary>
        /// Submessage id for messages that have none; the constructor fixes it at
        /// EmptySubmessageIds.None.
        /// </summary>
        [Serializable]
        public class EmptySubIdField : NumberWithConstantTable<EmptySubIdField, byte, EmptySubmessageIds>
        {
            public EmptySubIdField()
                : base(EmptySubmessageIds.None)
            {
            }

            public override string Name
            {
                get { return "Submessage id"; }
            }
        }
        #endregion
    }
}

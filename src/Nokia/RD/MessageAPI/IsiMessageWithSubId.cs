using System.Xml;

namespace Nokia.RD.MessageAPI {
    /// <summary>
    /// Class defining test case with one submessage.
    /// </summary>
    /// <typeparam name="PHONET_RESOURCES"></typeparam>
    /// <typeparam name="MESSAGE_IDS"></typeparam>
    /// <typeparam name="SUBBLOCKS"></typeparam>
    /// <typeparam name="SUB_IDS"></typeparam>
    public abstract class IsiMessageWithSubId<PHONET_RESOURCES, MESSAGE_IDS, SUBBLOCKS, SUB_IDS> : IsiMessage<PHONET_RESOURCES, MESSAGE_IDS, SUBBLOCKS>
        where PHONET_RESOURCES : struct
        where MESSAGE_IDS : struct
        where SUBBLOCKS : ISubblocks, new()
        where SUB_IDS : struct
    {
        /// <summary>
        /// A default id, replaced by both constructors through the private setter.
        /// </summary>
        SubIdField subId = new SubIdField();

        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="messageId"></param>
        /// <param name="function"></param>
        /// <param name="submessageId"></param>
        protected IsiMessageWithSubId(PHONET_RESOURCES resource, MESSAGE_IDS messageId, IsiMessageFunction function, SUB_IDS submessageId)
            : base(resource, messageId, function)
        {
            this.SubmessageId = submessageId;
        }

        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="messageId"></param>
        /// <param name="function"></param>
        /// <param name="submessageId"></param>
        /// <param name="xml"></param>
        protected IsiMessageWithSubId(PHONET_RESOURCES resource, MESSAGE_IDS messageId, IsiMessageFunction function, SUB_IDS submessageId, MessageAPI.MessageXml.MessageXmlIsiMessage xml)
            : base(resource, messageId, function, xml)
        {
            this.SubmessageId = submessageId;
        }

        /// <summary>
        /// Name of the message.
        /// </summary>
        public override string MessageName
        {
            // The message name is the submessage id text, not the message id.
            get { return SubmessageId.ToString(); }
        }

        /// <summary>
        /// Submessage of this message.
        /// </summary>
        public virtual SubIdField SubmessageId
        {
            get { return subId; }
            private set { subId = value; }
        }


        /// <summary>
        /// Returns message as xml document.
        /// </summary>
        public override XmlDocument Xml
        {
            // Each read builds a new document, so editing the returned document does not change
            // the message.
            get
            {
                XmlDocument doc = new XmlDocument();

                XmlElement element = CreateXmlElement(doc);

                doc.AppendChild(element);

                // Appended after the fields CreateXmlElement wrote, so SubmessageId is the last
                // child element.
                SubmessageId.ToXml(element, "SubmessageId", false);
                return doc;
            }
        }

        /// <summary>
        /// Submessage id
        /// </summary>
        public class SubIdField : NumberWithConstantTable<SubIdField, byte, SUB_IDS>
        {
            /// <summary>
            /// Basic constructor
            /// </summary>
            public SubIdField()
            {
            }

            /// <summary>
            /// Basic constructor
            /// </summary>
            public SubIdField(SUB_IDS subId)
                : base(subId)
            {
            }

            public override string Name
            {
                get { return "Submessage id"; }
            }

            /// <summary>
            /// Lets constructors assign a SUB_IDS value directly where a SubIdField is expected, as
            /// the constructors above do.
            /// </summary>
            public static implicit operator SubIdField(SUB_IDS id)
            {
                return new SubIdField(id);
            }
        }
    }
}

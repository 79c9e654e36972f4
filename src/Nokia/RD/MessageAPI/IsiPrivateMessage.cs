/*
 * Specializes an ISI message for the PrivateIsiMessage XML form. When the message is written to
 * XML, a Resource field built from the PN_PRIVATE name comes first, then the transaction id and
 * the message id. The message's own resource is written under the PrivateId name, so the actual
 * resource is carried as the private id.
 */
using System;
using System.Xml;

namespace Nokia.RD.MessageAPI {
    public abstract class IsiPrivateMessage<PHONET_RESOURCES, MESSAGE_IDS, SUBBLOCKS> : IsiMessage<PHONET_RESOURCES, MESSAGE_IDS, SUBBLOCKS>
        where PHONET_RESOURCES : struct
        where MESSAGE_IDS : struct
        where SUBBLOCKS : ISubblocks, new()
    {
        /// <summary>
        /// Created once per instance from the PN_PRIVATE enum name. It is the value that
        /// FillXmlFields writes as the Resource field.
        /// </summary>
        PnPrivate pnPrivate = new PnPrivate(PhonetResource.PN_PRIVATE.ToString());

        protected IsiPrivateMessage(PHONET_RESOURCES resource, MESSAGE_IDS id, IsiMessageFunction function)
            : base(resource, id, function)
        {
        }

        protected IsiPrivateMessage(PHONET_RESOURCES resource, MESSAGE_IDS messageId, IsiMessageFunction function, Nokia.RD.MessageAPI.MessageXml.MessageXmlIsiMessage xml)
            : base(resource, messageId, function, xml)
        {
        }

        protected override string XmlElementName
        {
            get { return "PrivateIsiMessage"; }
        }

        protected override void FillXmlFields(XmlElement element)
        {
            pnPrivate.ToXml(element, "Resource");
            TransactionId.ToXml(element, "TransactionId", false);
            MessageId.ToXml(element, "MessageId", false);
            // The generic resource of this message is written here under the PrivateId element
            // name.
            Resource.ToXml(element, "PrivateId", false);
        }

        internal class PnPrivate : String<IsiPrivateMessage<PHONET_RESOURCES, MESSAGE_IDS, SUBBLOCKS>.PnPrivate>
        {
            public PnPrivate()
            {
            }

            public PnPrivate(string privateIdValue)
                : base(privateIdValue)
            {
            }
            public override string Name
            {
                get { return "PrivateId"; }
            }

        }
    }
}

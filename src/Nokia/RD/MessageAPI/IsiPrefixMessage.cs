/*
 * Variant of IsiMessage for messages that go through the PN_PREFIX resource. It keeps a PnPrefix
 * string holding that enum member's name and changes only how the common header fields are written
 * to XML.
 */
using System;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    public abstract class IsiPrefixMessage<
        PHONET_RESOURCES,
        MESSAGE_IDS,
        SUBBLOCKS> : IsiMessage<PHONET_RESOURCES, MESSAGE_IDS, SUBBLOCKS>
        where PHONET_RESOURCES : struct
        where MESSAGE_IDS : struct
        where SUBBLOCKS : ISubblocks, new()
    {
        /// <summary>
        /// Set per instance through the constructor from the enum member's name, so the field is
        /// always assigned and ToXml always writes it.
        /// </summary>
        PnPrefix pnPrefix = new PnPrefix(PhonetResource.PN_PREFIX.ToString());

        protected IsiPrefixMessage(PHONET_RESOURCES resource, MESSAGE_IDS id, IsiMessageFunction function)
            : base(resource, id, function)
        {
        }

        protected IsiPrefixMessage(PHONET_RESOURCES resource, MESSAGE_IDS messageId, IsiMessageFunction function, MessageXmlIsiMessage xml)
            : base(resource, messageId, function, xml)
        {
        }

        internal class PnPrefix : String<PnPrefix>
        {
            public PnPrefix()
            {
            }

            public PnPrefix(string extendedResource)
                : base(extendedResource)
            {
            }

            public override string Name
            {
                get { return "Resource"; }
            }
        }

        /// <summary>
        /// Writes the prefix name under Resource and moves the message's own resource to
        /// ResourceId; device fields, header and subblocks still come from the base chain.
        /// </summary>
        protected override void FillXmlFields(XmlElement element)
        {
            pnPrefix.ToXml(element, "Resource");
            TransactionId.ToXml(element, "TransactionId", false);
            MessageId.ToXml(element, "MessageId", false);
            Resource.ToXml(element, "ResourceId", false);

        }

    }
}

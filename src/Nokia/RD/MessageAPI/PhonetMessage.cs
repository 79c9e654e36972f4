/*
 * Message base tied to one PHONET_RESOURCES value. The value is held as a nested byte field with a
 * constant table and is exposed both as that field and as a string. The XML constructor checks the
 * incoming resource before storing it.
 */
using System;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Generic Phonet message
    /// </summary>
    [Serializable]
    public abstract class PhonetMessage<PHONET_RESOURCES> : Message, IResourceString
        where PHONET_RESOURCES : struct

    {
        /// <summary>
        /// Resource field
        /// </summary>
        [Serializable]

        public class ResourceField : NumberWithConstantTable<ResourceField, Byte, PHONET_RESOURCES>
        {
            /// <summary/>
            public ResourceField()
            {
            }

            /// <summary/>
            public ResourceField(PHONET_RESOURCES resource)
                :base(resource)
            {
            }

            public override string Name
            {
                get { return "Resource"; }
            }

            /// <summary>
            /// Lets a resource constant be assigned where a ResourceField is expected, as both
            /// constructors do.
            /// </summary>
            public static implicit operator ResourceField(PHONET_RESOURCES resource)
            {
                return new ResourceField(resource);
            }
        }

        /// <summary>
        /// Set only in the constructors and never replaced afterwards.
        /// </summary>
        private readonly ResourceField resource;

        /// <summary/>
        protected PhonetMessage(PHONET_RESOURCES resource)
        {
            // Goes through the implicit operator above, which creates a new ResourceField.
            this.resource = resource;
        }

        /// <summary/>
        protected PhonetMessage(PHONET_RESOURCES resource, MessageXmlIsiMessage xml)
        {
            // The resource name is compared only when the XML gives neither a ResourceId nor a
            // PrivateId. A mismatch then throws, using the XML's resource text as the message. If
            // either ID is present, any resource text is accepted.
            if (String.IsNullOrEmpty(xml.ResourceId) && String.IsNullOrEmpty(xml.PrivateId) && (xml.Resource != resource.ToString()))
                throw new ArgumentException(xml.Resource);
            this.resource = resource;
        }

        /// <summary>
        /// Resource of the message e.g. "Resource.MTC"..
        /// </summary>
        public ResourceField Resource
        {
            get
            {
                return resource;
            }
        }


        public string ResourceString
        {
            get
            {
                return resource.ToString();
            }
        }
    }
}

// Stand-in for the FUSE driver's Detection, ProductPresence, ProductIdentification and
// ProductIdentity COM classes (FuseLib interop): presence and identity of the simulated phone.
using System;
using System.Collections.Generic;
using Stubs.Phone;

namespace FuseLib
{
    /// <summary>
    /// Identity values a product reports; each is one bit of a mask.
    /// </summary>
    public enum EnumProductIdentification
    {
        /// <summary>The product type (type designator).</summary>
        eProductIdentificationProductType = 0x01,

        /// <summary>The product code.</summary>
        eProductIdentificationProductCode = 0x02,

        /// <summary>All identity values.</summary>
        eProductIdentificationAll = 0xFFFF,
    }

    /// <summary>
    /// Product presence and identification.
    /// </summary>
    public class Detection
    {
        private readonly ProductPresence presence = new ProductPresence();
        private readonly ProductIdentification identification = new ProductIdentification();

        /// <summary>Gets the presence reader.</summary>
        public ProductPresence ProductPresence
        {
            get { return this.presence; }
        }

        /// <summary>Gets the identity reader.</summary>
        public ProductIdentification ProductIdentification
        {
            get { return this.identification; }
        }
    }

    /// <summary>
    /// Tells whether a product is present on a connection. The simulated phone is plugged in
    /// for as long as its profile is the one named, so no presence change is ever raised.
    /// </summary>
    public class ProductPresence
    {
        /// <summary>
        /// Raised when a registered connection's product comes or goes.
        /// </summary>
        public event _IProductPresenceEvents_OnProductPresenceChangedEventHandler OnProductPresenceChanged;

        /// <summary>
        /// Reads the presence: present while the connection's phone is the one plugged in.
        /// </summary>
        public EnumDtlProductPresenceState ReadProductPresence(DtlConnectionIdentifier identifier)
        {
            if (identifier == null)
            {
                throw new ArgumentNullException("identifier");
            }

            return identifier.Phone == SimulatedPhone.Current
                ? EnumDtlProductPresenceState.eDtlProductStatePresent
                : EnumDtlProductPresenceState.eDtlProductStateNotPresent;
        }

        /// <summary>
        /// Asks for presence events of a connection.
        /// </summary>
        public void RegisterToProductPresenceEvents(DtlConnectionIdentifier identifier)
        {
            if (identifier == null)
            {
                throw new ArgumentNullException("identifier");
            }
        }
    }

    /// <summary>
    /// Reads the identity of the product on a connection.
    /// </summary>
    public class ProductIdentification
    {
        /// <summary>
        /// Reads the identity values asked for by the mask of
        /// <see cref="EnumProductIdentification"/> bits.
        /// </summary>
        public ProductIdentity ReadProductIdentity(DtlConnectionIdentifier identifier, uint values)
        {
            if (identifier == null)
            {
                throw new ArgumentNullException("identifier");
            }

            ProductIdentity identity = new ProductIdentity();
            identity.Add(values, EnumProductIdentification.eProductIdentificationProductType, identifier.Phone.State.Get(PhoneValues.TypeDesignator));
            identity.Add(values, EnumProductIdentification.eProductIdentificationProductCode, identifier.Phone.State.Get(PhoneValues.ProductCode));
            return identity;
        }
    }

    /// <summary>
    /// Identity values read from a product.
    /// </summary>
    public class ProductIdentity
    {
        private readonly Dictionary<EnumProductIdentification, string> values = new Dictionary<EnumProductIdentification, string>();

        /// <summary>
        /// Gets the mask of the values that were read.
        /// </summary>
        public uint AvailableIdentificationValues { get; private set; }

        /// <summary>
        /// Gets one value, null if it was not read.
        /// </summary>
        public string GetIdentityValue(EnumProductIdentification value)
        {
            string text;
            return this.values.TryGetValue(value, out text) ? text : null;
        }

        internal void Add(uint wanted, EnumProductIdentification value, string text)
        {
            if ((wanted & (uint)value) != 0 && text != null)
            {
                this.values[value] = text;
                this.AvailableIdentificationValues |= (uint)value;
            }
        }
    }
}

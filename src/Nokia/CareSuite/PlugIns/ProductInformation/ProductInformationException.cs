namespace Nokia.CareSuite.PlugIns.ProductInformation
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Thrown when information cannot be read from the product.
    /// </summary>
    [Serializable]
    public class ProductInformationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationException"/> class.
        /// </summary>
        /// <param name="message">What failed.</param>
        /// <param name="innerException">The cause.</param>
        public ProductInformationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInformationException"/> class from
        /// serialized data.
        /// </summary>
        protected ProductInformationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

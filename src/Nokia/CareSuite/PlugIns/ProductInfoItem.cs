/*
 * Immutable record of one named product value. When reading the value failed, Error holds the
 * exception, and the presenter shows an error value instead of Value.
 */
namespace Nokia.CareSuite.PlugIns
{
    using System;

    public sealed class ProductInfoItem
    {
        public ProductInfoItem(string name, string value, Exception error)
        {
            this.Name = name;
            this.Value = value;
            this.Error = error;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Value
        {
            get;
            private set;
        }

        public Exception Error
        {
            get;
            private set;
        }
    }
}

// Stand-in for the Product API COM library (Nokia.ProductApi: product, product detection, TA
// framework with its data package version compare, product mode): works on the simulated phone's
// profile (type, product code, software version, mode). Failures come as COMException, and an
// unparsable software version as ArgumentException, as COM interop gives them. Only the members
// the project calls.
namespace Nokia.ProductApi.Product
{
    using System;
    using System.Runtime.InteropServices;
    using Nokia.ProductApi.Framework;
    using Nokia.ProductApi.ProductInformation;
    using Stubs.Phone;

    /// <summary>
    /// The modes of a product.
    /// </summary>
    public enum EnumProductMode
    {
        PmUnknown,
        PmNormal,
        PmLocal,
        PmTest,
    }

    /// <summary>
    /// A product reached through the Product API.
    /// </summary>
    public interface IProduct
    {
        IProductInformation ProductInformation { get; }

        ITaFramework TaFramework { get; }

        EnumProductMode GetProductMode();

        void SetProductMode(EnumProductMode productMode);
    }

    /// <summary>
    /// The product on one connection of the simulated phone.
    /// </summary>
    public sealed class Product : IProduct, IProductInformation, IProductDetection3, IProductDetectionInformation3, ITaFramework8, ITaDataPackageControl
    {
        private const int ProductNotConnected = unchecked((int)0x80040201);
        private readonly string connectionId;

        /// <summary>
        /// Initializes a new instance of the <see cref="Product"/> class.
        /// </summary>
        public Product(string connectionId)
        {
            this.connectionId = connectionId;
        }

        public IProductInformation ProductInformation
        {
            get
            {
                this.CheckConnected();
                return this;
            }
        }

        public ITaFramework TaFramework { get { return this; } }

        IProductDetection IProductInformation.ProductDetection { get { return this; } }

        IProductDetectionInformation IProductDetection.ProductDetectionInformation { get { return this; } }

        ITaDataPackageControl ITaFramework8.TaDataPackageControl { get { return this; } }

        string IProductDetectionInformation.Type { get { return this.Read(PhoneValues.TypeDesignator); } }

        string IProductDetectionInformation3.ProductCode { get { return this.Read(PhoneValues.ProductCode); } }

        string IProductDetectionInformation3.SwVersion { get { return this.Read(PhoneValues.SwVersion); } }

        string IProductDetectionInformation3.SwVersionParsed
        {
            get { return ((IProductDetection3)this).ParseSwVersion(this.Read(PhoneValues.SwVersion)); }
        }

        public EnumProductMode GetProductMode()
        {
            EnumProductMode mode;
            return Enum.TryParse("Pm" + this.Read(PhoneValues.DeviceState), true, out mode) ? mode : EnumProductMode.PmUnknown;
        }

        public void SetProductMode(EnumProductMode productMode)
        {
            if (productMode == EnumProductMode.PmUnknown)
            {
                throw new ArgumentException("Unknown product mode.", "productMode");
            }

            this.Read(PhoneValues.DeviceState);
            SimulatedPhoneAccess.SetValue(PhoneValues.DeviceState, productMode.ToString().Substring(2));
            SimulatedPhoneAccess.SetValue(PhoneValues.TargetState, productMode.ToString().Substring(2));
        }

        /// <summary>
        /// The first line of a raw version without its "V " prefix, each dotted number without its
        /// leading zeros: "V 10.02.034\n12-03-11\nRM-999" gives "10.2.34". A text in another form
        /// is an invalid argument.
        /// </summary>
        string IProductDetection3.ParseSwVersion(string swVersion)
        {
            string firstLine = (swVersion ?? string.Empty).Split('\n')[0].Trim();
            if (firstLine.StartsWith("V ", StringComparison.Ordinal))
            {
                firstLine = firstLine.Substring(2).Trim();
            }

            int[] numbers = ParseVersionNumbers(firstLine);
            if (numbers == null)
            {
                throw new ArgumentException("Not a software version: " + swVersion, "swVersion");
            }

            return string.Join(".", Array.ConvertAll(numbers, n => n.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Compares the dotted numbers of two versions part by part; a version without digits is
        /// invalid.
        /// </summary>
        EnumVariantVersionCompareResult ITaDataPackageControl.CompareVariantVersions(string version1, string version2)
        {
            int[] parts1 = ParseVersionNumbers(version1);
            int[] parts2 = ParseVersionNumbers(version2);
            if (parts1 == null || parts2 == null)
            {
                return EnumVariantVersionCompareResult.VvresInvalidVersion;
            }

            for (int i = 0; i < Math.Max(parts1.Length, parts2.Length); i++)
            {
                int a = i < parts1.Length ? parts1[i] : 0;
                int b = i < parts2.Length ? parts2[i] : 0;
                if (a != b)
                {
                    return a > b ? EnumVariantVersionCompareResult.VvresDatabase1IsNewer : EnumVariantVersionCompareResult.VvresDatabase2IsNewer;
                }
            }

            return EnumVariantVersionCompareResult.VvresVariantsAreEqual;
        }

        private static int[] ParseVersionNumbers(string version)
        {
            string[] parts = (version ?? string.Empty).Trim().Split('.');
            int[] numbers = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!int.TryParse(parts[i], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out numbers[i]))
                {
                    return null;
                }
            }

            return numbers;
        }

        private void CheckConnected()
        {
            if (!SimulatedPhoneAccess.IsConnected(this.connectionId, "Papi"))
            {
                throw new COMException("No product on connection " + this.connectionId + ".", ProductNotConnected);
            }
        }

        private string Read(string name)
        {
            this.CheckConnected();

            string value = SimulatedPhoneAccess.GetValue(name);
            if (value == null)
            {
                throw new COMException("The product did not answer the " + name + " query.", ProductNotConnected);
            }

            return value;
        }
    }
}

namespace Nokia.ProductApi.ProductInformation
{
    /// <summary>
    /// Information of a product.
    /// </summary>
    public interface IProductInformation
    {
        IProductDetection ProductDetection { get; }
    }

    /// <summary>
    /// Product detection.
    /// </summary>
    public interface IProductDetection
    {
        IProductDetectionInformation ProductDetectionInformation { get; }
    }

    /// <summary>
    /// Product detection, third version: parses software versions.
    /// </summary>
    public interface IProductDetection3 : IProductDetection
    {
        string ParseSwVersion(string swVersion);
    }

    /// <summary>
    /// What detection found out about a product.
    /// </summary>
    public interface IProductDetectionInformation
    {
        string Type { get; }
    }

    /// <summary>
    /// What detection found out about a product, third version.
    /// </summary>
    public interface IProductDetectionInformation3 : IProductDetectionInformation
    {
        string ProductCode { get; }

        string SwVersion { get; }

        string SwVersionParsed { get; }
    }
}

namespace Nokia.ProductApi.Framework
{
    /// <summary>
    /// Results of a variant version comparison.
    /// </summary>
    public enum EnumVariantVersionCompareResult
    {
        VvresInvalidVersion,
        VvresDatabase1IsNewer,
        VvresDatabase2IsNewer,
        VvresVariantsAreEqual,
    }

    /// <summary>
    /// The test-and-adjust framework of a product.
    /// </summary>
    public interface ITaFramework
    {
    }

    /// <summary>
    /// The test-and-adjust framework, eighth version: data package control.
    /// </summary>
    public interface ITaFramework8 : ITaFramework
    {
        ITaDataPackageControl TaDataPackageControl { get; }
    }

    /// <summary>
    /// Data package control.
    /// </summary>
    public interface ITaDataPackageControl
    {
        EnumVariantVersionCompareResult CompareVariantVersions(string version1, string version2);
    }
}

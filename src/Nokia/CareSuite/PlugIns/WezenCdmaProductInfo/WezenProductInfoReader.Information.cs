/*
 * Builds the row lists for the basic, extended, life timer and CDMA sections. Each read method
 * asks the components factory for an information component and, if one is created, adds its rows
 * in a fixed order through AddItem. AddItem hands a deferred property read to ReadInfo and stores
 * the value and the error that come back. Values that need converting, the timer minutes and the
 * decimal forms of ESN and MEID, are converted inside that deferred read, so a conversion
 * exception is thrown during that row's read and not outside AddItem.
 */
namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Nokia.CareSuite.PlugIns.WezenCdmaProductInfo.Properties;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.Wezen.Product.CdmaInformation;
    using Nokia.Wezen.Product.Information;

    /// <summary>
    /// The reads themselves: each builds the rows of one section, one row per value, and a value
    /// that fails to read becomes a row carrying its error. A product that is not connected and
    /// ready gives no rows.
    /// </summary>
    internal partial class WezenProductInfoReader
    {
        /// <summary>
        /// Eight rows in this fixed order; if the factory creates no component, the list stays
        /// empty.
        /// </summary>
        private List<ProductInfoItem> ReadBasicProductInformation(IWezen wezen)
        {
            var items = new List<ProductInfoItem>();
            IWezenInformation information;
            if (this.wezenComponentsFactory.TryCreateProductInformationComponent(wezen, out information))
            {
                AddItem(items, Resources.TypeDesignator, () => information.TypeDesignator);
                AddItem(items, Resources.ProductCode, () => information.ProductCode);
                AddItem(items, Resources.BasicProductCode, () => information.BasicProductCode);
                AddItem(items, Resources.ModuleCode, () => information.ModuleCode);
                AddItem(items, Resources.SoftwareVersion, () => information.SoftwareVersion);
                AddItem(items, Resources.HardwareVersion, () => information.HardwareVersion);
                AddItem(items, Resources.Imei, () => information.Imei);
                AddItem(items, Resources.PSNNumber, () => information.Psn);
            }

            return items;
        }

        private List<ProductInfoItem> ReadExtendedProductInformation(IWezen wezen)
        {
            var items = new List<ProductInfoItem>();
            IWezenInformation information;
            if (this.wezenComponentsFactory.TryCreateProductInformationComponent(wezen, out information))
            {
                AddItem(items, Resources.ModelName, () => information.ModelName);
                AddItem(items, Resources.SerialNumber, () => information.SerialNumber);
                AddItem(items, Resources.PublicId, () => information.PublicId);
                AddItem(items, Resources.Imsi, () => information.Imsi);
                AddItem(items, Resources.BluetoothId, () => information.BluetoothId);
                AddItem(items, Resources.WlanMacAddress, () => information.WlanMacAddress);
            }

            return items;
        }

        /// <summary>
        /// Both timers are passed to FormatMinutes as a number of minutes and shown as
        /// hours:minutes.
        /// </summary>
        private List<ProductInfoItem> ReadLifeTimerInformation(IWezen wezen)
        {
            var items = new List<ProductInfoItem>();
            IWezenInformation information;
            if (this.wezenComponentsFactory.TryCreateProductInformationComponent(wezen, out information))
            {
                AddItem(items, Resources.LifeTimer, () => FormatMinutes(information.LifeTimer));
                AddItem(items, Resources.UptimeTimer, () => FormatMinutes(information.UptimeTimer));
            }

            return items;
        }

        private List<ProductInfoItem> ReadCdmaInformation(IWezen wezen)
        {
            var items = new List<ProductInfoItem>();
            IWezenCdmaInformation information;
            if (this.wezenComponentsFactory.TryCreateCdmaInformationComponent(wezen, out information))
            {
                AddItem(items, Resources.CdmaEsn, () => information.Esn);
                // The ESN property is read again for its decimal row instead of reusing the row
                // above, so each of the two rows gets its own value and its own error.
                AddItem(items, Resources.CdmaEsnDecimals, () => ToDecimals(information.Esn, 8, 2, 3));
                AddItem(items, Resources.CdmaMeid, () => information.Meid);
                // An MEID has 14 hex digits: the first 8 form the manufacturer part, padded to 10
                // decimals, and the last 6 form the serial. FFFFFFFF is 4294967295, which fills
                // all 10 places.
                AddItem(items, Resources.CdmaMeidDecimals, () => ToDecimals(information.Meid, 14, 8, 10));
                AddItem(items, Resources.CdmaMdn, () => information.Min);
                AddItem(items, Resources.CdmaPrlVersion, () => information.PrlVersion);
                // The counts use the invariant culture, so their text does not depend on the
                // user's locale.
                AddItem(items, Resources.CdmaNumberOfNams, () => information.NumberOfNams.ToString(CultureInfo.InvariantCulture));
                AddItem(items, Resources.CdmaNumberOfMins, () => information.NumberOfMins.ToString(CultureInfo.InvariantCulture));
            }

            return items;
        }

        private static void AddItem(List<ProductInfoItem> items, string name, ReadSingleInfoDelegate<string> read)
        {
            Exception error;
            // ReadInfo runs the deferred read and returns the value together with any error
            // through error; the row is added whatever comes back, so each section always has the
            // same rows.
            string value = ReadInfo(read, out error);
            items.Add(new ProductInfoItem(name, value, error));
        }

        /// <summary>
        /// Minutes as hours and minutes, e.g. 1505 gives "25:05".
        /// </summary>
        private static string FormatMinutes(int minutes)
        {
            // Integer division and remainder split the minutes. Hours have no cap, so 6000 gives
            // "100:00".
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", minutes / 60, minutes % 60);
        }

        /// <summary>
        /// The decimal form of a hexadecimal ESN or MEID: the manufacturer part and the serial part
        /// each in decimal, padded to their fixed widths. For example the ESN "80A1B2C3" (manufacturer
        /// digits 2, width 3) gives "128" and "10597059", so "12810597059".
        /// </summary>
        private static string ToDecimals(string hex, int length, int manufacturerDigits, int manufacturerWidth)
        {
            // A missing or wrong-length value throws FormatException inside the row's deferred
            // read, like every call made from here.
            if (hex == null || hex.Length != length)
            {
                throw new FormatException("Expected " + length + " hexadecimal digits: " + hex);
            }

            // Both parts fit in a long, since the manufacturer part has at most 8 hex digits and
            // the serial 6. A character that is not hexadecimal makes long.Parse throw
            // FormatException.
            long manufacturer = long.Parse(hex.Substring(0, manufacturerDigits), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            long serial = long.Parse(hex.Substring(manufacturerDigits), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            // The manufacturer format is made of manufacturerWidth zeros, such as "000" for an
            // ESN. The serial always has eight digits, because six hex digits reach at most
            // 16777215.
            return manufacturer.ToString(new string('0', manufacturerWidth), CultureInfo.InvariantCulture)
                + serial.ToString("00000000", CultureInfo.InvariantCulture);
        }
    }
}

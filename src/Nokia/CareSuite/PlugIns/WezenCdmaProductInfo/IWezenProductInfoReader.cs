/*
 * Reads four groups of product information asynchronously: basic, extended, life timer and CDMA.
 * Each Read...Async method takes an IWezen and a caller-supplied userState. A matching
 * ...Completed event raises ProductInfoEventArgs for that group.
 */
using System;
using Nokia.CareSuite.ProductAdaptation;

namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    interface IWezenProductInfoReader
    {
        event EventHandler<ProductInfoEventArgs> ReadBasicInfoCompleted;

        event EventHandler<ProductInfoEventArgs> ReadExtendedInfoCompleted;

        event EventHandler<ProductInfoEventArgs> ReadLifeTimerInfoCompleted;

        event EventHandler<ProductInfoEventArgs> ReadCdmaInfoCompleted;

        void ReadBasicInfoAsync(IWezen wezen, object userState);

        void ReadExtendedInfoAsync(IWezen wezen, object userState);

        void ReadLifeTimerInfoAsync(IWezen wezen, object userState);

        void ReadCdmaInfoAsync(IWezen wezen, object userState);
    }
}

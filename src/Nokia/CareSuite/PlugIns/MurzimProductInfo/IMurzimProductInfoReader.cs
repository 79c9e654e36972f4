/*
 * Declares asynchronous reads of basic, extended and lifetime info. Each read is overloaded for
 * NCSD or label sources and paired with a completion event carrying ProductInfoEventArgs.
 */
using System;
using Nokia.CareSuite.ProductAdaptation;

namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    internal interface IMurzimProductInfoReader
    {
        event EventHandler<ProductInfoEventArgs> ReadBasicInfoCompleted;

        event EventHandler<ProductInfoEventArgs> ReadExtendedInfoCompleted;

        event EventHandler<ProductInfoEventArgs> ReadLifeTimerInfoCompleted;

        /// <summary>
        /// Results come back through ReadBasicInfoCompleted, not a return value, and userState
        /// travels with the request.
        /// </summary>
        void ReadBasicInfoAsync(IMurzimNcsd murzimNcsd, object userState);

        void ReadBasicInfoAsync(IMurzimLabel murzimLabel, object userState);

        void ReadExtendedInfoAsync(IMurzimNcsd murzimNcsd, object userState);

        void ReadExtendedInfoAsync(IMurzimLabel murzimLabel, object userState);

        void ReadLifeTimerInfoAsync(IMurzimNcsd murzimNcsd, object userState);

        void ReadLifeTimerInfoAsync(IMurzimLabel murzimLabel, object userState);
    }
}

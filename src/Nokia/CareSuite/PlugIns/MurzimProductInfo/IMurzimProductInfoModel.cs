/*
 * Declares an activatable product info model with three info categories: basic, extended and
 * lifetime. Each category has a Receiving event with plain EventArgs and a Received event carrying
 * ProductInfoEventArgs, plus a method to request that category.
 */
using System;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.ProductSoftwareStatus;

namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    internal interface IMurzimProductInfoModel : IActivatable
    {
        event EventHandler<ProductStateChangedEventArgs> ProductStateChanged;

        event EventHandler<ProductInfoEventArgs> SoftwareStatusChanged;

        // Basic info
        event EventHandler<EventArgs> BasicInfoReceiving;

        event EventHandler<ProductInfoEventArgs> BasicInfoReceived;

        // Extended info
        event EventHandler<EventArgs> ExtendedInfoReceiving;

        event EventHandler<ProductInfoEventArgs> ExtendedInfoReceived;

        // Lifetime info
        event EventHandler<EventArgs> LifeTimerInfoReceiving;

        event EventHandler<ProductInfoEventArgs> LifeTimerInfoReceived;

        void OnBasicProductInfoRequired();

        /// <summary>
        /// The setter and getter here form a pair for the automatic basic-info read flag.
        /// </summary>
        void SetReadProductBasicInfoAutomatically(bool readInfoAutomatically);

        bool GetReadBasicProductInfoAutomatically();

        void OnExtendedProductInfoRequired();

        void OnLifeTimerInfoRequired();

        bool DisplayPolicyInfo();
    }
}

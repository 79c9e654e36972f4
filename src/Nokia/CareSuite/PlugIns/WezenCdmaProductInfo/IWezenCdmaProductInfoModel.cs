/*
 * Defines the model for a product information screen split into four groups: basic, extended, life
 * timer and CDMA. Each group pairs a Receiving event with a Received event that carries
 * ProductInfoEventArgs, and has an On...Required method that requests that group. The model also
 * raises product state and software status changes. It holds a setting for reading basic info
 * automatically.
 */
using System;
using Nokia.CareSuite.PlugIns;
using Nokia.CareSuite.ProductAdaptation;

namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    public interface IWezenCdmaProductInfoModel : IActivatable
    {
        event EventHandler<WezenStateChangedEventArgs> ProductStateChanged;

        event EventHandler<ProductInfoEventArgs> SoftwareStatusChanged;

        event EventHandler<EventArgs> BasicInfoReceiving;

        event EventHandler<ProductInfoEventArgs> BasicInfoReceived;

        event EventHandler<EventArgs> ExtendedInfoReceiving;

        event EventHandler<ProductInfoEventArgs> ExtendedInfoReceived;

        event EventHandler<EventArgs> LifeTimerInfoReceiving;

        event EventHandler<ProductInfoEventArgs> LifeTimerInfoReceived;
        
        event EventHandler<EventArgs> CdmaInfoReceiving;

        event EventHandler<ProductInfoEventArgs> CdmaInfoReceived;

        bool CanShowFailedItem { get; }

        void OnBasicProductInfoRequired();

        void OnExtendedProductInfoRequired();

        void OnLifeTimerInfoRequired();

        void OnCdmaInfoRequired();

        /// <summary>
        /// Stores the same flag that GetReadBasicProductInfoAutomatically returns.
        /// </summary>
        void SetReadProductBasicInfoAutomatically(bool readInfoAutomatically);

        bool GetReadBasicProductInfoAutomatically();

        bool GetProductConnected();
    }
}

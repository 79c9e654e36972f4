/*
 * Reads four groups of product data away from the caller's thread. Each Read*Async method queues a
 * callback through the system context. That callback reads under a lock shared by all four reads,
 * then raises the matching Completed event with the items and the caller's userState. With
 * SystemContext, the events fire on a thread-pool thread, so UI handlers must marshal back
 * themselves. ReadInfo turns exceptions from a single read into an error value instead of an
 * exception.
 */
namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    using System;
    using System.Collections.Generic;
    using Nokia.CareSuite.Diagnostics;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.Wezen.Product;
    using Nokia.Wezen.Product.CdmaInformation;
    using Nokia.Wezen.Product.Information;

    internal partial class WezenProductInfoReader : IWezenProductInfoReader
    {
        private readonly ISystemContext systemContext;
        /// <summary>
        /// One lock per reader instance serialises all four read kinds, so two reads never run
        /// against the product at the same time.
        /// </summary>
        private readonly object syncObject = new object();
        private readonly IWezenComponentsFactory wezenComponentsFactory;

        /// <summary>
        /// Uses the concrete factory; the internal constructor allows a different factory to be
        /// supplied.
        /// </summary>
        public WezenProductInfoReader(ISystemContext systemContext) :
            this(new WezenComponentsFactory(), systemContext)
        {
        }

        internal WezenProductInfoReader(IWezenComponentsFactory wezenComponentsFactory, ISystemContext systemContext)
        {
            if (systemContext == null)
            {
                throw new ArgumentNullException("systemContext");
            }

            if (wezenComponentsFactory == null)
            {
                throw new ArgumentNullException("wezenComponentsFactory");
            }

            this.systemContext = systemContext;
            this.wezenComponentsFactory = wezenComponentsFactory;
        }

        public event EventHandler<ProductInfoEventArgs> ReadBasicInfoCompleted;

        public event EventHandler<ProductInfoEventArgs> ReadExtendedInfoCompleted;

        public event EventHandler<ProductInfoEventArgs> ReadLifeTimerInfoCompleted;

        public event EventHandler<ProductInfoEventArgs> ReadCdmaInfoCompleted;

        public void ReadBasicInfoAsync(IWezen wezen, object userState)
        {
            // The callback captures wezen and userState. The reading happens later on the queued
            // thread, not during this call.
            this.systemContext.QueueUserWorkItem((e, s) =>
                {
                    List<ProductInfoItem> info;
                    lock (this.syncObject)
                    {
                        info = this.ReadBasicProductInformation(wezen);
                    }

                    // The event is raised after the lock is released, so a slow handler does not
                    // block other queued reads.
                    this.RaiseEvent(this.ReadBasicInfoCompleted, new ProductInfoEventArgs(info, userState));
                });
        }

        public void ReadExtendedInfoAsync(IWezen wezen, object userState)
        {
            this.systemContext.QueueUserWorkItem((e, s) =>
            {
                List<ProductInfoItem> info;
                lock (this.syncObject)
                {
                    info = this.ReadExtendedProductInformation(wezen);
                }

                this.RaiseEvent(this.ReadExtendedInfoCompleted, new ProductInfoEventArgs(info, userState));
            });
        }

        public void ReadLifeTimerInfoAsync(IWezen wezen, object userState)
        {
            this.systemContext.QueueUserWorkItem((e, s) =>
            {
                List<ProductInfoItem> info;
                lock (this.syncObject)
                {
                    info = this.ReadLifeTimerInformation(wezen);
                }

                this.RaiseEvent(this.ReadLifeTimerInfoCompleted, new ProductInfoEventArgs(info, userState));
            });
        }

        public void ReadCdmaInfoAsync(IWezen wezen, object userState)
        {
            this.systemContext.QueueUserWorkItem((e, s) =>
            {
                List<ProductInfoItem> info;
                lock (this.syncObject)
                {
                    info = this.ReadCdmaInformation(wezen);
                }

                this.RaiseEvent(this.ReadCdmaInfoCompleted, new ProductInfoEventArgs(info, userState));
            });
        }

        /// <summary>
        /// Example: if the delegate throws, the exception is traced, returned through error, and
        /// default(T) is returned (null for reference types, 0 for numbers). On success, error
        /// stays null.
        /// </summary>
        private static T ReadInfo<T>(
            ReadSingleInfoDelegate<T> readSingleInfoDelegate, out Exception error)
        {
            error = null;
            try
            {
                return readSingleInfoDelegate.Invoke();
            }
            catch (Exception ex)
            {
                Tracer<WezenProductInfoReader>.WriteError(ex);
                error = ex;
            }

            return default(T);
        }

        /// <summary>
        /// The handler is null when nothing is subscribed, in which case the result is discarded.
        /// </summary>
        private void RaiseEvent(EventHandler<ProductInfoEventArgs> handler, ProductInfoEventArgs args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Shape of a reader that returns a list of items for a connection id.
        /// </summary>
        private delegate List<ProductInfoItem> ReadInfosDelegate(string connectionId);

        /// <summary>
        /// Parameterless read of a single value, wrapped by ReadInfo to capture failures.
        /// </summary>
        private delegate T ReadSingleInfoDelegate<T>();
    }
}

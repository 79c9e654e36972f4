/*
 * Reads one section of product info at a time on the thread pool, through either the NCSD or the
 * label information component. Each public read describes its rows as pairs of a row name and a
 * function that reads that value, plus a getter for the section's Completed event, and hands them
 * to ReadAsync. The queued work creates the component through the factory. Read then initializes
 * it, reads each field in order and releases it, all inside one lock. The rows then go to the
 * Completed event with the caller's user state, outside the lock.
 */
namespace Nokia.CareSuite.PlugIns.MurzimProductInfo
{
    using System;
    using System.Collections.Generic;
    using Nokia.CareSuite.Diagnostics;
    using Nokia.CareSuite.PlugIns.MurzimProductInfo.Properties;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.Murzim;
    using LabelInformation = Nokia.Murzim.Label.Label;
    using NcsdInformation = Nokia.Murzim.Ncsd;

    /// <summary>
    /// Reads the product info on the thread pool, one read at a time, and reports each through
    /// its Completed event. A value that fails to read becomes a row with its error.
    /// </summary>
    internal class MurzimProductInfoReader : IMurzimProductInfoReader
    {
        /// <summary>
        /// Held for the whole create, initialize, read and release sequence, so two reads queued on
        /// this reader never overlap on the phone; a later read waits on the pool thread until the
        /// earlier one has released its component.
        /// </summary>
        private readonly object syncObject = new object();
        private readonly ISystemContext systemContext;
        private readonly IMurzimComponentsFactory componentsFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductInfoReader"/> class.
        /// </summary>
        /// <param name="systemContext">The thread pool.</param>
        public MurzimProductInfoReader(ISystemContext systemContext)
            : this(new MurzimComponentsFactory(), systemContext)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProductInfoReader"/> class.
        /// </summary>
        /// <param name="componentsFactory">Creates the information components.</param>
        /// <param name="systemContext">The thread pool.</param>
        internal MurzimProductInfoReader(IMurzimComponentsFactory componentsFactory, ISystemContext systemContext)
        {
            if (componentsFactory == null)
            {
                throw new ArgumentNullException("componentsFactory");
            }

            if (systemContext == null)
            {
                throw new ArgumentNullException("systemContext");
            }

            this.componentsFactory = componentsFactory;
            this.systemContext = systemContext;
        }

        /// <inheritdoc />
        public event EventHandler<ProductInfoEventArgs> ReadBasicInfoCompleted;

        /// <inheritdoc />
        public event EventHandler<ProductInfoEventArgs> ReadExtendedInfoCompleted;

        /// <inheritdoc />
        public event EventHandler<ProductInfoEventArgs> ReadLifeTimerInfoCompleted;

        /// <inheritdoc />
        public void ReadBasicInfoAsync(IMurzimNcsd murzimNcsd, object userState)
        {
            // Rows come out in array order, one per field, so the basic section lists these eight
            // names in this order, failed reads included.
            this.ReadAsync(
                () => this.CreateComponent(murzimNcsd),
                new[]
                {
                    Field<NcsdInformation.IMurzimNcsd>(Resources.TypeDesignator, ncsd => ncsd.ReadTypeDesignator()),
                    Field<NcsdInformation.IMurzimNcsd>(Resources.ProductCode, ncsd => ncsd.ReadProductCode()),
                    Field<NcsdInformation.IMurzimNcsd>(Resources.ModuleCode, ncsd => ncsd.ReadModuleCode()),
                    Field<NcsdInformation.IMurzimNcsd>(Resources.BasicProductCode, ncsd => ncsd.ReadBasicProductCode()),
                    Field<NcsdInformation.IMurzimNcsd>(Resources.PSNNumber, ncsd => ncsd.ReadPsn()),
                    Field<NcsdInformation.IMurzimNcsd>(Resources.Imei, ncsd => ncsd.ReadImei()),
                    Field<NcsdInformation.IMurzimNcsd>(Resources.HardwareVersion, ncsd => ncsd.ReadHwVersion()),
                    Field<NcsdInformation.IMurzimNcsd>(Resources.SoftwareVersion, ncsd => ncsd.ReadSwVersion()),
                },
                () => this.ReadBasicInfoCompleted,
                userState);
        }

        /// <inheritdoc />
        public void ReadBasicInfoAsync(IMurzimLabel murzimLabel, object userState)
        {
            // The label path has six basic fields: it has no basic product code or software
            // version row, and its hardware version row is filled from ReadHwId.
            this.ReadAsync(
                () => this.CreateComponent(murzimLabel),
                new[]
                {
                    Field<LabelInformation.IMurzimLabel>(Resources.TypeDesignator, label => label.ReadTypeDesignator()),
                    Field<LabelInformation.IMurzimLabel>(Resources.ProductCode, label => label.ReadProductCode()),
                    Field<LabelInformation.IMurzimLabel>(Resources.ModuleCode, label => label.ReadModuleCode()),
                    Field<LabelInformation.IMurzimLabel>(Resources.PSNNumber, label => label.ReadPsn()),
                    Field<LabelInformation.IMurzimLabel>(Resources.Imei, label => label.ReadImei()),
                    Field<LabelInformation.IMurzimLabel>(Resources.HardwareVersion, label => label.ReadHwId()),
                },
                () => this.ReadBasicInfoCompleted,
                userState);
        }

        /// <inheritdoc />
        public void ReadExtendedInfoAsync(IMurzimNcsd murzimNcsd, object userState)
        {
            this.ReadAsync(
                () => this.CreateComponent(murzimNcsd),
                new[]
                {
                    Field<NcsdInformation.IMurzimNcsd>(Resources.EnoSwVersion, ncsd => ncsd.ReadEnoSwVersion()),
                    Field<NcsdInformation.IMurzimNcsd>(Resources.ModemSoftwareVersion, ncsd => ncsd.ReadModemSwVersion()),
                },
                () => this.ReadExtendedInfoCompleted,
                userState);
        }

        /// <inheritdoc />
        public void ReadExtendedInfoAsync(IMurzimLabel murzimLabel, object userState)
        {
            // Here the software version row sits in the extended section and is read with
            // ReadVersion, whereas the NCSD path shows it among the basic rows.
            this.ReadAsync(
                () => this.CreateComponent(murzimLabel),
                new[]
                {
                    Field<LabelInformation.IMurzimLabel>(Resources.BasicTransceiverCode, label => label.ReadBasicTransceiverCode()),
                    Field<LabelInformation.IMurzimLabel>(Resources.SoftwareVersion, label => label.ReadVersion()),
                },
                () => this.ReadExtendedInfoCompleted,
                userState);
        }

        /// <inheritdoc />
        public void ReadLifeTimerInfoAsync(IMurzimNcsd murzimNcsd, object userState)
        {
            // One field: when the component is created, the section yields a single row holding
            // either the life timer value or its error.
            this.ReadAsync(
                () => this.CreateComponent(murzimNcsd),
                new[] { Field<NcsdInformation.IMurzimNcsd>(Resources.LifeTimer, ncsd => ncsd.ReadLifeTimer()) },
                () => this.ReadLifeTimerInfoCompleted,
                userState);
        }

        /// <inheritdoc />
        public void ReadLifeTimerInfoAsync(IMurzimLabel murzimLabel, object userState)
        {
            // The Phone Info App holds no life timer: the read gives no rows.
            this.ReadAsync(() => this.CreateComponent(murzimLabel), new Tuple<string, Func<LabelInformation.IMurzimLabel, string>>[0], () => this.ReadLifeTimerInfoCompleted, userState);
        }

        /// <summary>
        /// Naming TComponent explicitly gives the lambda its parameter type; a lambda passed
        /// straight to Tuple.Create leaves nothing to infer the Func type from, so it would not
        /// compile.
        /// </summary>
        private static Tuple<string, Func<TComponent, string>> Field<TComponent>(string name, Func<TComponent, string> read)
        {
            return Tuple.Create(name, read);
        }

        /// <summary>
        /// Initializes the component and reads each field, releasing the component afterwards. A
        /// field that fails to read becomes a row with its error, so one failed value never stops
        /// the rest of a section; when the component can't be initialized every field fails with
        /// that error.
        /// </summary>
        private static List<ProductInfoItem> Read<TComponent>(TComponent information, IEnumerable<Tuple<string, Func<TComponent, string>>> fields)
            where TComponent : IInitializable, IReleasable
        {
            var rows = new List<ProductInfoItem>();
            try
            {
                // Kept instead of rethrown so the loop can still emit one row per field.
                Exception initializeError = null;
                try
                {
                    information.Initialize();
                }
                catch (Exception ex)
                {
                    Tracer<MurzimProductInfoReader>.WriteError(ex);
                    initializeError = ex;
                }

                foreach (var field in fields)
                {
                    // Example: an NCSD basic read whose Initialize fails gives eight rows, each
                    // with a null value and the same exception, and no field function is called.
                    if (initializeError != null)
                    {
                        rows.Add(new ProductInfoItem(field.Item1, null, initializeError));
                        continue;
                    }

                    try
                    {
                        // A throwing field is caught here alone, so the next field is still read;
                        // a field that returns null gives a row with a null value and no error.
                        rows.Add(new ProductInfoItem(field.Item1, field.Item2(information), null));
                    }
                    catch (Exception ex)
                    {
                        Tracer<MurzimProductInfoReader>.WriteError(ex);
                        rows.Add(new ProductInfoItem(field.Item1, null, ex));
                    }
                }
            }
            finally
            {
                // Runs even when Initialize threw, so Release must cope with a component that
                // never finished initializing.
                information.Release();
            }

            return rows;
        }

        private NcsdInformation.IMurzimNcsd CreateComponent(IMurzimNcsd murzimNcsd)
        {
            NcsdInformation.IMurzimNcsd information;
            // The factory's result decides: false gives null, and ReadAsync turns null into an
            // empty row list.
            return this.componentsFactory.TryCreateProductInformationComponent(murzimNcsd, out information) ? information : null;
        }

        private LabelInformation.IMurzimLabel CreateComponent(IMurzimLabel murzimLabel)
        {
            LabelInformation.IMurzimLabel information;
            return this.componentsFactory.TryCreateProductInformationComponent(murzimLabel, out information) ? information : null;
        }

        /// <summary>
        /// Queues one read; a product that is not ready gives no rows. The Completed event is
        /// raised on the pool thread, outside the lock.
        /// </summary>
        private void ReadAsync<TComponent>(Func<TComponent> createComponent, Tuple<string, Func<TComponent, string>>[] fields, Func<EventHandler<ProductInfoEventArgs>> completed, object userState)
            where TComponent : class, IInitializable, IReleasable
        {
            this.systemContext.QueueUserWorkItem((sender, e) =>
                {
                    List<ProductInfoItem> rows;
                    lock (this.syncObject)
                    {
                        // The factory runs here on the pool thread, so the connected and ready
                        // flags are checked when the work runs, not when it was queued.
                        TComponent information = createComponent();
                        // A null component, for a phone that is not connected or not ready, yields
                        // an empty list; the Completed event is still raised, with no rows.
                        rows = information != null ? Read(information, fields) : new List<ProductInfoItem>();
                    }

                    // The getter reads the event's subscribers only now, after the read, so a
                    // handler added or removed while the work waited is taken into account; with
                    // no subscribers, the rows are dropped.
                    EventHandler<ProductInfoEventArgs> handler = completed();
                    if (handler != null)
                    {
                        // Raised outside the lock, so a slow handler does not hold up the next
                        // queued read; the sender is this reader and userState is passed through
                        // unchanged.
                        handler(this, new ProductInfoEventArgs(rows, userState));
                    }
                });
        }
    }
}

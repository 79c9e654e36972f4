using Nokia.Murzim.Connectivity;
using Nokia.Murzim.GenericBaseFeature;
using Nokia.Murzim.Uefi.PhoneInfoApp;

namespace Nokia.Murzim.Label.Label
{
    /// <summary>
    /// Reads the label values through the Phone Info App of the connection.
    /// </summary>
    public class MurzimLabel : GenericSingleton<IMurzimLabel>, IMurzimLabel
    {
        private IMurzimPhoneInfoApp phoneInfoApp;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimLabel"/> class.
        /// </summary>
        /// <param name="murzimConnection">Murzim connection instance to be used.</param>
        protected MurzimLabel(IMurzimConnection murzimConnection)
            : base(murzimConnection)
        {
        }

        /// <summary>
        /// Creates an instance of the MurzimLabel class.
        /// </summary>
        /// <param name="murzimConnection">Murzim connection instance to be used.</param>
        /// <returns>Instance of the IMurzimLabel interface</returns>
        public static IMurzimLabel CreateInstance(IMurzimConnection murzimConnection)
        {
            return CreateInstance<MurzimLabel>(murzimConnection);
        }

        /// <summary>
        /// Initializes the Phone Info App on the connection.
        /// </summary>
        public override void Initialize()
        {
            if (Initialized)
            {
                return;
            }

            base.Initialize();
            this.phoneInfoApp = MurzimPhoneInfoApp.CreateInstance(MurzimConnection);
            this.phoneInfoApp.Initialize();
        }

        /// <inheritdoc />
        public string ReadTypeDesignator()
        {
            CheckReadyForUse();
            return this.phoneInfoApp.ReadTypeDesignator();
        }

        /// <inheritdoc />
        public string ReadProductCode()
        {
            CheckReadyForUse();
            return this.phoneInfoApp.ReadProductCode();
        }

        /// <inheritdoc />
        public string ReadModuleCode()
        {
            CheckReadyForUse();
            return this.phoneInfoApp.ReadModuleCode();
        }

        /// <inheritdoc />
        public string ReadPsn()
        {
            CheckReadyForUse();
            return this.phoneInfoApp.ReadPsn();
        }

        /// <inheritdoc />
        public string ReadImei()
        {
            CheckReadyForUse();
            return this.phoneInfoApp.ReadImei();
        }

        /// <inheritdoc />
        public string ReadHwId()
        {
            CheckReadyForUse();
            return this.phoneInfoApp.ReadHwId();
        }

        /// <inheritdoc />
        public string ReadBasicTransceiverCode()
        {
            CheckReadyForUse();
            return this.phoneInfoApp.ReadBasicTransceiverCode();
        }

        /// <inheritdoc />
        public string ReadVersion()
        {
            CheckReadyForUse();
            return this.phoneInfoApp.ReadVersion();
        }

        /// <summary>
        /// Releases the Phone Info App when this instance may release what it holds.
        /// </summary>
        /// <param name="releasingResources">Whether resources are released.</param>
        protected override void Release(bool releasingResources)
        {
            if (Released)
            {
                return;
            }

            if (releasingResources && CanReleaseInheritedInstance && this.phoneInfoApp != null)
            {
                this.phoneInfoApp.Release();
                this.phoneInfoApp = null;
            }

            base.Release(releasingResources);
        }
    }
}

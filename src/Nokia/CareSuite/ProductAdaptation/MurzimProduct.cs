using System;
using Nokia.Chi.Connectivity;
using Nokia.Connectivity.Messaging;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Uefi.PhoneInfoApp;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// What a connected Murzim phone runs.
    /// </summary>
    public enum MurzimSoftware
    {
        /// <summary>
        /// Nothing that answers: the phone is disconnected or in USB mass storage.
        /// </summary>
        None,

        /// <summary>
        /// The phone OS: NCSD answers JSON-RPC and the test server answers ISI.
        /// </summary>
        Os,

        /// <summary>
        /// The UEFI Boot Manager.
        /// </summary>
        BootManager,

        /// <summary>
        /// The UEFI Phone Info App.
        /// </summary>
        PhoneInfoApp,

        /// <summary>
        /// The UEFI flashing application.
        /// </summary>
        FlashApp
    }

    /// <summary>
    /// A connected Murzim phone and the adaptations the program hands to the views: NCSD and the
    /// test server while it runs its OS, the label values while it runs the Phone Info App, the
    /// Boot Manager while it runs that. What it runs is asked of the phone itself: a UEFI
    /// application answers the raw info query with its name, the OS answers raw commands with a
    /// JSON-RPC error.
    /// </summary>
    public sealed class MurzimProduct
    {
        private readonly object syncObject = new object();
        private readonly IMurzimConnection murzimConnection;
        private readonly IChiConnection chiConnection;
        private MurzimSoftware runs = MurzimSoftware.None;
        private bool connected = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimProduct"/> class and asks the phone
        /// what it runs.
        /// </summary>
        /// <param name="murzimConnection">The phone's Murzim (JSON and raw UEFI) connection.</param>
        /// <param name="chiConnection">The phone's ISI connection.</param>
        public MurzimProduct(IMurzimConnection murzimConnection, IChiConnection chiConnection)
        {
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            if (chiConnection == null)
            {
                throw new ArgumentNullException("chiConnection");
            }

            this.murzimConnection = murzimConnection;
            this.chiConnection = chiConnection;
            this.Ncsd = new MurzimNcsdAdaptation(this);
            this.Label = new MurzimLabelAdaptation(this);
            this.Uefi = new MurzimUefiAdaptation(this);
            this.ChiTest = new ChiTestAdaptation(this);
            this.Refresh();
        }

        /// <summary>
        /// Raised when the phone is disconnected or runs other software.
        /// </summary>
        internal event EventHandler Changed;

        /// <summary>
        /// Gets the phone's NCSD adaptation.
        /// </summary>
        public IMurzimNcsd Ncsd { get; private set; }

        /// <summary>
        /// Gets the phone's label adaptation.
        /// </summary>
        public IMurzimLabel Label { get; private set; }

        /// <summary>
        /// Gets the phone's UEFI Boot Manager adaptation.
        /// </summary>
        public IMurzimUefi Uefi { get; private set; }

        /// <summary>
        /// Gets the phone's test server adaptation.
        /// </summary>
        public IChiTest ChiTest { get; private set; }

        /// <summary>
        /// Gets what the phone ran when last asked.
        /// </summary>
        public MurzimSoftware Runs
        {
            get
            {
                lock (this.syncObject)
                {
                    return this.runs;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the phone is connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                lock (this.syncObject)
                {
                    return this.connected;
                }
            }
        }

        internal IMurzimConnection MurzimConnection
        {
            get { return this.murzimConnection; }
        }

        internal IChiConnection ChiConnection
        {
            get { return this.chiConnection; }
        }

        /// <summary>
        /// Asks the phone what it runs; a change raises the adaptations' StateChanged.
        /// </summary>
        public void Refresh()
        {
            this.SetState(this.IsConnected, this.IsConnected ? this.Probe() : MurzimSoftware.None);
        }

        private MurzimSoftware Probe()
        {
            IMurzimPhoneInfoApp phoneInfoApp = MurzimPhoneInfoApp.CreateInstance(this.murzimConnection);
            try
            {
                phoneInfoApp.Initialize();
                switch (phoneInfoApp.InfoQuery().UefiApp)
                {
                    case WindowsPhone8UefiApp.BootManager:
                        return MurzimSoftware.BootManager;
                    case WindowsPhone8UefiApp.PhoneInfoApp:
                        return MurzimSoftware.PhoneInfoApp;
                    case WindowsPhone8UefiApp.FlashApp:
                        return MurzimSoftware.FlashApp;
                    default:
                        return MurzimSoftware.None;
                }
            }
            catch (InvalidResponseException)
            {
                // The phone OS takes the raw query for JSON-RPC and answers with an error.
                return MurzimSoftware.Os;
            }
            catch (Exception ex) when (ex is MessagingException || ex.InnerException is MessagingException)
            {
                // No answer at all. Raw messaging called off an MTA thread hands the messaging
                // error over wrapped in a TargetInvocationException.
                return MurzimSoftware.None;
            }
            finally
            {
                phoneInfoApp.Release();
            }
        }

        private void SetState(bool isConnected, MurzimSoftware software)
        {
            lock (this.syncObject)
            {
                if (this.connected == isConnected && this.runs == software)
                {
                    return;
                }

                this.connected = isConnected;
                this.runs = software;
            }

            EventHandler handler = this.Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

// Part of the simulated phone (stand-in for a real phone): the UEFI side of a Murzim phone.
namespace Stubs.Phone
{
    /// <summary>
    /// The raw UEFI commands, answered on the JSON connection while the phone is not in the OS.
    /// </summary>
    public sealed partial class SimulatedPhone
    {
        private UefiDispatcher uefi;

        /// <summary>
        /// Gets the raw UEFI answers, by mode and command letter, and the mode the phone is in.
        /// </summary>
        public UefiDispatcher Uefi
        {
            get { return this.uefi ?? (this.uefi = new UefiDispatcher(this.State)); }
        }
    }
}

/*
 * Declares the boot manager commands (reboots, continue, shutdown, disabling timeouts) and the
 * battery and info queries, plus the initialize and release lifecycle.
 */
using Nokia.Murzim.Uefi;

namespace Nokia.Murzim.Uefi.BootManager
{
    public interface IMurzimBootManager : IInitializable, IReleasable
    {
        void RebootToMassStorage();

        void RebootToFlashApp();

        void RebootToPhoneInfoApp();

        void ContinueBoot();

        void Reboot();

        void Shutdown();

        void DisableTimeouts();

        BatteryStatus BatteryStatus();

        BootManagerInfoQuery InfoQuery();
    }
}

/*
 * Abstracts creating an IWezenMode for a connection, so the model can receive another
 * implementation.
 */
using Nokia.Wezen.Connectivity;
using Nokia.Wezen.Product.OperatingMode;

namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    public interface IWezenComponentsFactory
    {
        IWezenMode CreateWezenModeComponent(IWezenConnection wezenConnection);
    }
}

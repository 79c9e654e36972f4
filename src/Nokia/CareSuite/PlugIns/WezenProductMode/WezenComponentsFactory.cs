/*
 * Default factory used by the model's public constructor; it passes the connection to
 * WezenMode.CreateInstance and returns the result.
 */
using Nokia.Wezen.Connectivity;
using Nokia.Wezen.Product.OperatingMode;

namespace Nokia.CareSuite.PlugIns.WezenProductMode
{
    internal class WezenComponentsFactory : IWezenComponentsFactory
    {
        public IWezenMode CreateWezenModeComponent(IWezenConnection wezenConnection)
        {
            return WezenMode.CreateInstance(wezenConnection);
        }
    }
}

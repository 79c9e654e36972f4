// Part of the stand-ins for the Wezen product library and the Product API: reaches the simulated
// phone (stubs/Phone/SimulatedPhone.cs) behind a connection id.
namespace Stubs.Phone
{
    /// <summary>
    /// Reads and writes the profile values of the plugged-in phone for the family libraries.
    /// </summary>
    internal static class SimulatedPhoneAccess
    {
        /// <summary>
        /// Whether the connection (by its Guid text) belongs to the plugged-in phone and that
        /// phone is of the family.
        /// </summary>
        public static bool IsConnected(string connectionId, string family)
        {
            SimulatedPhone phone = SimulatedPhone.Current;
            if (phone == null || !string.Equals(phone.Family, family, System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            foreach (FuseLib.DtlConnectionIdentifier connection in phone.Connections)
            {
                if (connection.Guid == connectionId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a value of the plugged-in phone, null when it has none.
        /// </summary>
        public static string GetValue(string name)
        {
            SimulatedPhone phone = SimulatedPhone.Current;
            if (phone == null)
            {
                return null;
            }

            lock (phone.State)
            {
                return phone.State.Get(name);
            }
        }

        /// <summary>
        /// Writes a value of the plugged-in phone.
        /// </summary>
        public static void SetValue(string name, string value)
        {
            SimulatedPhone phone = SimulatedPhone.Current;
            if (phone != null)
            {
                lock (phone.State)
                {
                    phone.State.Set(name, value);
                }
            }
        }
    }
}

using System.Threading;

namespace Nokia.Murzim.Connectivity.JsonMessaging
{
    /// <summary>
    /// Class for Interprocess synchronization of transport layer and protocol layers.
    /// </summary>
    public class MurzimMessagingMutex
    {
        //Needs to be unique. This value together with mutex name is used to prevent protocol level deadlocks.
        private const string MutexGuid = "B5CD487B-B077-4B0F-8315-4DA131871327";

        private Mutex mutex;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectionId">Unique id for connection.</param>
        public MurzimMessagingMutex(string connectionId)
        {
            // "Global\\" makes the mutex visible across sessions, and adding the connection id
            // keeps each connection on its own lock.
            mutex = new Mutex(false, "Global\\MurzimMessagingMutex_" + connectionId + MutexGuid);
        }

        /// <summary>
        /// Waits for mutex for certain timeout value.
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout value.</param>
        /// <returns>Indicator whether got the mutex or not</returns>
        public bool WaitOne(int millisecondsTimeout)
        {
            bool ret = false;
            try
            {
                ret = mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException)
            {
                ret = true;
            }

            return ret;
        }


        /// <summary>
        /// Releases the mutex.
        /// </summary>
        public void ReleaseMutex()
        {
            // Must be called on the thread that got the mutex, which the Invoke marshalling in
            // MurzimMessaging keeps true.
            mutex.ReleaseMutex();
        }
    }
}

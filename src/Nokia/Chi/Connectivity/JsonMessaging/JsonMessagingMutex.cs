namespace Nokia.Chi.Connectivity.JsonMessaging
{
    using System.Threading;

    /// <summary>
    ///  JsonMessaging mutex
    /// </summary>
    public class JsonMessagingMutex
    {
        /// <summary>
        ///  MutexObj guid constant.
        /// </summary>
        private const string MutexGuid = "B5CD487B-B077-4B0F-8315-4DA131871327";

        /// <summary>
        ///  MutexObj that was stored inside JsonMessagingMutex.
        /// </summary>
        private Mutex mutex;

        /// <summary>
        /// Initializes a new instance of the JsonMessagingMutex class. 
        /// Creates a mutex.
        /// </summary>
        /// <param name="connectionId">Connection id.</param>
        public JsonMessagingMutex(string connectionId)
        {
            // The name is built from the connection id plus a fixed suffix under Global\, so every
            // process that opens the same connection shares one mutex. Different connections never
            // block each other.
            mutex = new Mutex(false, @"Global\JsonMessagingMutex_" + connectionId + MutexGuid);
        }

        /// <summary>
        ///  JsonMessagingMutex WaitOne functions calls the mutex WaitOne-function 
        ///  and treats an AbandonedMutexException as an acquired mutex.
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout value.</param>
        /// <returns>Returns false if the mutex waiting was timed out.</returns>
        public bool WaitOne(int millisecondsTimeout)
        {
            // The return value is false only when the timeout ran out. An abandoned mutex is
            // ownership handed over by a holder that died, so the wait counts as a success.
            var isTrue = false;

            try
            {
                isTrue = mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException)
            {
                isTrue = true;
            }

            return isTrue;
        }

        /// <summary>
        /// Releases the mutex.
        /// </summary>
        public void ReleaseMutex()
        {
            // Only the thread that acquired the mutex may call this. Any other thread gets an
            // exception.
            mutex.ReleaseMutex();
        }
    }
}

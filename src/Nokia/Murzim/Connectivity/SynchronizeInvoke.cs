using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Nokia.Murzim.Connectivity
{
    /// <summary>
    /// Base of the objects whose work on a connection runs on a multithreaded-apartment (MTA)
    /// thread. A call made from another apartment is run on a thread-pool thread while the caller
    /// waits for its result.
    /// </summary>
    public abstract class SynchronizeInvoke
    {
        /// <summary>
        /// True on a thread that is running a marshalled call. Such a thread runs the call where it
        /// is even when the runtime does not report it as MTA (Mono may not), so a call is queued
        /// once at most and never again from the pool.
        /// </summary>
        [ThreadStatic]
        private static bool runningMarshalledCall;

        /// <summary>
        /// Gets whether a call on this thread must go through <see cref="Invoke"/>.
        /// </summary>
        public bool InvokeRequired
        {
            get
            {
                return !runningMarshalledCall && Thread.CurrentThread.GetApartmentState() != ApartmentState.MTA;
            }
        }

        /// <summary>
        /// Runs the delegate on a thread-pool thread and waits for it to end.
        /// </summary>
        /// <param name="method">The delegate to run.</param>
        /// <param name="args">The delegate's arguments.</param>
        /// <returns>The delegate's return value.</returns>
        /// <remarks>An exception thrown by the delegate is rethrown to the caller unchanged.</remarks>
        public object Invoke(Delegate method, object[] args)
        {
            object returnValue = null;
            Exception exception = null;

            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                ThreadPool.QueueUserWorkItem(state =>
                {
                    runningMarshalledCall = true;
                    try
                    {
                        returnValue = method.DynamicInvoke(args);
                    }
                    catch (TargetInvocationException x)
                    {
                        exception = x.InnerException;
                    }
                    catch (Exception x)
                    {
                        exception = x;
                    }
                    finally
                    {
                        runningMarshalledCall = false;
                        done.Set();
                    }
                });

                done.WaitOne();
            }

            if (exception != null)
            {
                ExceptionDispatchInfo.Capture(exception).Throw();
            }

            return returnValue;
        }
    }
}

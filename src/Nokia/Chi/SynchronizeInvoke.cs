using System;
using System.Threading;

namespace Nokia.Chi
{
    /// <summary>
    /// Base class for objects whose calls run on the thread that created them. When that thread
    /// has a synchronization context (a window's message loop), a call from another thread is
    /// sent to it and waits for the result; without one, calls run where they are made.
    /// </summary>
    public abstract class SynchronizeInvoke
    {
        private readonly SynchronizationContext context;
        private readonly int ownerThreadId;

        /// <summary>
        /// Binds the object to the calling thread.
        /// </summary>
        protected SynchronizeInvoke()
        {
            this.context = SynchronizationContext.Current;
            this.ownerThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Gets whether the caller is on another thread than the owning one and must go through
        /// <see cref="Invoke"/>.
        /// </summary>
        public bool InvokeRequired
        {
            get
            {
                return this.context != null && Thread.CurrentThread.ManagedThreadId != this.ownerThreadId;
            }
        }

        /// <summary>
        /// Runs the method on the owning thread, waits for it and returns its result; an
        /// exception thrown by the method reaches the caller.
        /// </summary>
        public object Invoke(Delegate method, object[] args)
        {
            if (!this.InvokeRequired)
            {
                return Call(method, args);
            }

            object result = null;
            Exception error = null;
            this.context.Send(
                delegate
                {
                    try
                    {
                        result = Call(method, args);
                    }
                    catch (Exception e)
                    {
                        // Handed to the calling thread below, where it is thrown again.
                        error = e;
                    }
                },
                null);
            if (error != null)
            {
                throw error;
            }

            return result;
        }

        private static object Call(Delegate method, object[] args)
        {
            try
            {
                return method.DynamicInvoke(args);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                // The method's own exception, not the reflection wrapper, reaches the caller.
                throw e.InnerException;
            }
        }
    }
}

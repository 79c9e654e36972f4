#region Using Directives...

using System;
using Nokia.Chi;
using Nokia.Connectivity.Messaging.Messages;

#endregion

namespace Nokia.Chi.Connectivity.Messaging
{
    /// <summary>
    /// Lifetime follows IInitializable and IReleasable. The implementation returns one shared,
    /// reference-counted object per connection, so each obtained reference is released once.
    /// </summary>
    public interface IChiMessaging : IInitializable, IReleasable
    {               
        /// <summary>
        /// Sends the given <paramref name="request">ISI Request</paramref> and
        /// and returns the answer ISI Response message.
        /// Checks the state of the CHI connection before sending the request.
        /// </summary>
        /// <param name="request">The request for sending to the device.</param>
        /// <param name="timeSpan">The timeout for the send operation.</param>
        /// <returns>Returns the response message of the send operation.
        /// null if send failed.</returns>
        /// <exception cref="CHIConnectionException">
        /// thrown in case sending the message caused an exception.
        /// </exception>
        IsiMessage SendAndReceive(IsiMessage request, TimeSpan timeSpan);
                        
        /// <summary>
        /// Sends the given <paramref name="request">ISI indication</paramref>
        /// Does not check for CHI Cconnection status
        /// Does not send back the answer ISI Response
        /// </summary>
        /// <param name="request">The request for sending to the device.</param>
        /// <returns>Does not return Response message of the send operation.
        /// void if the send did not fail.</returns>
        /// <exception cref="CHIConnectionException">
        /// thrown in case sending the message caused an exception.
        /// </exception>
        void Send(IsiMessage request);


        /// <summary>
        /// Listen for release indications.
        /// </summary>
        /// <param name="timeSpan">The time to listen for indications.</param>
        /// <returns>Received release message.</returns>
        IsiMessage Wait(TimeSpan timeSpan);

                
    }
}

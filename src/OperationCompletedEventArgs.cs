/*
 * Carries the IAsyncResult of a finished network operation to OperationCompleted handlers, which
 * pass it to the matching NetworkSession End call.
 */
using System;

namespace Avatar_Gold_Grab_Christmas
{
    class OperationCompletedEventArgs : EventArgs
    {
        IAsyncResult asyncResult;

        public IAsyncResult AsyncResult
        {
            get { return asyncResult; }
            set { asyncResult = value; }
        }
    

        public OperationCompletedEventArgs(IAsyncResult asyncResult)
        {
            this.asyncResult = asyncResult;
        }
    }
}

// Stand-in for the console services' asynchronous calls (Microsoft.Xna.Framework.GamerServices):
// every Begin... call here finishes at once, and this is the result it hands back.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// An IAsyncResult that is already complete and carries the call's result. Shared by the
    /// stand-ins' Begin/End pairs (avatar descriptions here, sessions in the Net stand-in).
    /// </summary>
    public class CompletedAsyncResult : IAsyncResult
    {
        ManualResetEvent waitHandle;

        public CompletedAsyncResult(object result, object asyncState)
        {
            Result = result;
            AsyncState = asyncState;
        }

        /// <summary>
        /// What the matching End... call returns.
        /// </summary>
        public object Result { get; private set; }

        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (waitHandle == null)
                    waitHandle = new ManualResetEvent(true);
                return waitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }
    }
}

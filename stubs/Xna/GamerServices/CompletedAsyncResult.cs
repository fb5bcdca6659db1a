// Stand-in for the asynchronous results of XNA's console services: these services answer at once,
// so the result is complete when it is handed back and its wait handle is already signalled.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    internal class CompletedAsyncResult : IAsyncResult
    {
        private ManualResetEvent waitHandle;

        public CompletedAsyncResult(object state, object result)
        {
            AsyncState = state;
            Result = result;
        }

        public object AsyncState { get; }

        public WaitHandle AsyncWaitHandle
        {
            get { return waitHandle ??= new ManualResetEvent(true); }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }

        public object Result { get; }

        /// <summary>A completed result, handed to the callback at once.</summary>
        internal static IAsyncResult Complete(object result, AsyncCallback callback, object state)
        {
            CompletedAsyncResult completed = new CompletedAsyncResult(state, result);
            if (callback != null)
                callback(completed);
            return completed;
        }
    }
}

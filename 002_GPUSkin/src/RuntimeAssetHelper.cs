/*
 * Runtime asset writing. A WriteHandle stands for one write in progress; Stop cancels it, and a
 * stopped or empty handle does nothing.
 */
using System.Threading;

public static class RuntimeAssetHelper
{
    public struct WriteHandle
    {
        private CancellationTokenSource cancel;

        public void Stop()
        {
            if (cancel == null) return;
            cancel.Cancel();
            cancel = null;
        }
    }
}

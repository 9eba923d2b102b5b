using System.ComponentModel;
using System.Threading;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// BackgroundWorker that can also be stopped at once, for work (a connection, a crawl) that
    /// does not check CancellationPending.
    /// </summary>
    public class ExtendedBackgroundWorker : BackgroundWorker
    {
        private Thread mThread;
        private bool mStopped;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            mStopped = false;
            mThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                // The stop was asked for: the work ends quietly, without RunWorkerCompleted.
                mStopped = true;
                Thread.ResetAbort();
            }
            finally
            {
                mThread = null;
            }
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (!mStopped)
            {
                base.OnRunWorkerCompleted(e);
            }
        }

        /// <summary>Aborts the work thread if work is running.</summary>
        public void StopImmediately()
        {
            Thread thread = mThread;
            if (thread != null)
            {
                thread.Abort();
            }
        }
    }
}

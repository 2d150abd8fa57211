using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace ATEM_presentation
{
    /// <summary>
    /// One named background worker that runs queued jobs one at a time, in the order they were
    /// queued. A job's result or exception comes back through the task PrepareJob returns.
    /// </summary>
    public class ThreadPool<T> : IDisposable
    {
        private readonly BlockingCollection<Action> m_jobs = new BlockingCollection<Action>();
        private readonly CancellationTokenSource m_cancellation = new CancellationTokenSource();
        private readonly Thread m_worker;

        public ThreadPool(string name)
        {
            // A background thread, so a job still running cannot keep the process alive.
            m_worker = new Thread(Work) { Name = name, IsBackground = true };
            m_worker.Start();
        }

        /// <summary>
        /// Queues the job behind every job queued before it. Awaiting the task resumes on the
        /// caller's context, not on the worker.
        /// </summary>
        public Task<T> PrepareJob(Func<T> job)
        {
            var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            m_jobs.Add(() =>
            {
                try
                {
                    completion.SetResult(job());
                }
                catch (Exception e)
                {
                    completion.SetException(e);
                }
            });
            return completion.Task;
        }

        private void Work()
        {
            try
            {
                foreach (Action job in m_jobs.GetConsumingEnumerable(m_cancellation.Token))
                    job();
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Waits for the running job to end; jobs still queued never run, and no new job is taken.
        /// </summary>
        public void Dispose()
        {
            m_cancellation.Cancel();
            m_jobs.CompleteAdding();
            m_worker.Join();
        }
    }
}

/*
 * Runs an async delegate on a new STA thread and reports its end through the returned task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace VALNOREN.LauncherLib.Services
{
    public class Executor
    {
        public static Task TaskRunSTA(Func<Task> action)
        {
            TaskCompletionSource completion = new TaskCompletionSource();
            Thread thread = new Thread(async () =>
            {
                try
                {
                    // Only the part before the first await is sure to run on the STA thread. A
                    // plain thread has no synchronization context, so continuations may resume on
                    // pool threads.
                    await action.Invoke();
                    completion.TrySetResult();
                }
                catch (Exception exception)
                {
                    completion.TrySetException(exception);
                }

            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            return completion.Task;
        }
    }
}

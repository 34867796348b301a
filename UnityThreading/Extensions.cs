/*
 * Adds extension methods that turn an Action or Func<T> into a task, either dispatched through a
 * task distributor or only built. The overloads that take no distributor pass
 * UnityThreadHelper.TaskDistributor.
 */
using System;

namespace UnityThreading
{
    public static class ActionExtension
    {
        public static Task RunAsync(this Action that)
        {
            return RunAsync(that, UnityThreadHelper.TaskDistributor);
        }

        public static Task RunAsync(this Action that, TaskDistributor target)
        {
            return target.Dispatch(that);
        }

        /// <summary>
        /// Unlike RunAsync, this builds the task without handing it to any distributor.
        /// </summary>
        public static Task AsTask(this Action that)
        {
            return Task.Create(that);
        }

        public static Task<T> RunAsync<T>(this Func<T> that)
        {
            return RunAsync<T>(that, UnityThreadHelper.TaskDistributor);
        }

        public static Task<T> RunAsync<T>(this Func<T> that, TaskDistributor target)
        {
            return target.Dispatch(that);
        }

        public static Task<T> AsTask<T>(this Func<T> that)
        {
            return new Task<T>(that);
        }
    }

    /// <summary>
    /// A channel whose items are typed as object.
    /// </summary>
    public class Channel : Channel<object>
    {
    }
}

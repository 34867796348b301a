// Written for this project in place of the missing part of the Unity Thread Helper: runs dispatched work on a worker thread.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace UnityThreading
{
    /// <summary>
    /// One background worker thread runs the dispatched tasks in the order they came, so a field
    /// saved and then loaded again is written before it is read. An exception in a task is logged
    /// and the worker goes on with the next one.
    /// </summary>
    public class TaskDistributor
    {
        private readonly BlockingCollection<Task> queue = new BlockingCollection<Task>();

        public TaskDistributor()
        {
            Thread worker = new Thread(work);
            worker.IsBackground = true;
            worker.Name = "TaskDistributor";
            worker.Start();
        }

        public Task Dispatch(Action action)
        {
            Task task = Task.Create(action);
            queue.Add(task);
            return task;
        }

        public Task<T> Dispatch<T>(Func<T> function)
        {
            Task<T> task = new Task<T>(function);
            queue.Add(task);
            return task;
        }

        private void work()
        {
            foreach (Task task in queue.GetConsumingEnumerable())
            {
                try
                {
                    task.Run();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

// Written for this project in place of the missing part of the Unity Thread Helper: a unit of work for a TaskDistributor.
using System;

namespace UnityThreading
{
    /// <summary>
    /// Wraps an action; a TaskDistributor runs it on its worker thread. Nothing in the game waits
    /// on a task or reads it after dispatching.
    /// </summary>
    public class Task
    {
        private readonly Action action;

        protected Task(Action action)
        {
            this.action = action;
        }

        public static Task Create(Action action)
        {
            return new Task(action);
        }

        internal void Run()
        {
            action();
        }
    }
}

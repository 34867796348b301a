// Written for this project in place of the missing part of the Unity Thread Helper: a task made from a function.
using System;

namespace UnityThreading
{
    /// <summary>
    /// Runs the function like a Task runs its action. Nothing in the game reads the result, so it
    /// is not kept.
    /// </summary>
    public class Task<T> : Task
    {
        public Task(Func<T> function) : base(() => function())
        {
        }
    }
}

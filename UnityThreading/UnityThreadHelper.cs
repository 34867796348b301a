// Written for this project in place of the missing part of the Unity Thread Helper: the shared task distributor.
namespace UnityThreading
{
    public static class UnityThreadHelper
    {
        private static readonly TaskDistributor task_distributor = new TaskDistributor();

        public static TaskDistributor TaskDistributor
        {
            get { return task_distributor; }
        }
    }
}

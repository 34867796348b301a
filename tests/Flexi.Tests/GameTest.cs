using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Flexi.Tests
{
    // Each test: a fresh engine state and its own temporary data root (also the working folder).
    public abstract class GameTest : IDisposable
    {
        protected readonly string root;
        readonly string oldDir = Directory.GetCurrentDirectory();

        protected GameTest()
        {
            root = Path.Combine(Path.GetTempPath(), "flexi_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Directory.SetCurrentDirectory(root);
            Host.Reset();
            Host.DataRoot = root;
        }

        public void Dispose()
        {
            Host.Reset();
            Directory.SetCurrentDirectory(oldDir);
            try { Directory.Delete(root, true); } catch (IOException) { }
        }
    }
}

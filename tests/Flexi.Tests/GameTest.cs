using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

        // A key press of one frame, then its release.
        protected static void Tap(KeyCode key)
        {
            Host.PressKey(key);
            Host.Step(1);
            Host.ReleaseKey(key);
            Host.Step(1);
        }

        // A loopback port free at the moment.
        protected static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Polls until done, or false after ms milliseconds.
        protected static bool WaitFor(Func<bool> done, int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(5);
            }
            return true;
        }

        // With the MP5, the player fires at the target held 8 m ahead (a client, whose copies the server moves, stands
        // 8 m behind it instead and gives the server time), reloading, until done, or false after 6000 frames.
        protected static bool ShootAt(Transform target, Func<bool> done)
        {
            vp_FPSPlayer me = vp_FPSPlayer.SP;
            Tap(KeyCode.Alpha3);
            Host.PressKey(KeyCode.Mouse0);
            for (int i = 0; i < 6000 && !done(); i++)
            {
                bool client = FlexiNetworkManager.is_client();
                if (client) me.transform.position = target.position - me.transform.forward * 8f;
                else target.position = me.transform.position + me.transform.forward * 8f;
                Host.Step(1);
                if (me.CurrentShooter.AmmoCount == 0) Tap(KeyCode.R);
                if (client) Thread.Sleep(5);
            }
            Host.ReleaseKey(KeyCode.Mouse0);
            return done();
        }

        // A second process of the start with the given command line and its own data root (root/server); its output
        // lines go to the log.
        protected Process StartServer(ConcurrentQueue<string> log, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            info.ArgumentList.Add(typeof(Example.Program).Assembly.Location);
            foreach (string a in args) info.ArgumentList.Add(a);
            info.Environment["FLEXI_DATA_ROOT"] = Path.Combine(root, "server");
            Process p = new Process { StartInfo = info };
            p.OutputDataReceived += (s, e) => { if (e.Data != null) log.Enqueue(e.Data); };
            p.ErrorDataReceived += (s, e) => { if (e.Data != null) log.Enqueue(e.Data); };
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }
    }
}

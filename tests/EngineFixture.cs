using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DalveTro.Engine;
using DalveTro.Models;
using Xunit;

namespace DalveTro.Tests
{
    /// <summary>
    /// The engine stand-in, started once for all tests: its port is fixed, so they share one
    /// collection.
    /// </summary>
    public sealed class EngineFixture : IDisposable
    {
        public EngineServer Engine { get; } = new EngineServer(Path.GetTempPath());

        public EngineFixture() => Engine.Start();

        public void Dispose() => Engine.Stop();
    }

    [CollectionDefinition("engine")]
    public class EngineCollection : ICollectionFixture<EngineFixture> { }

    public static class Helpers
    {
        public static AppSocket Connect()
        {
            var socket = new AppSocket();
            Assert.True(socket.Connect());
            return socket;
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
                Thread.Sleep(20);
            Assert.True(condition());
        }

        /// <summary>
        /// A new folder under the temporary folder with that many clean files, deleted by the
        /// caller.
        /// </summary>
        public static string MakeFolder(int cleanFiles = 0)
        {
            var path = Path.Combine(Path.GetTempPath(), "dalvetro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            for (var i = 0; i < cleanFiles; i++)
                File.WriteAllText(Path.Combine(path, i + ".txt"), "clean");
            return path;
        }
    }
}

// Stand-in for the local protection engine that DalveTro talks to on ws://localhost:5113.
// It is not the engine: it answers each request that AppSocket sends with the reply type and
// JSON keys that AppSocket reads, computed from what it is sent. Scans walk real files and find
// the EICAR test string; the quarantine list, privacy items, mode and update interval live in
// memory. It also stands for the licence server, and always refuses.
using System;
using System.IO;
using System.Threading;

namespace DalveTro.Engine
{
    public static class Program
    {
        /// <summary>
        /// The one argument, if any, is the folder that paths under c:\ map onto; by default the
        /// current folder.
        /// </summary>
        public static void Main(string[] args)
        {
            var engine = new EngineServer(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
            engine.Start();
            Console.WriteLine($"Engine stand-in listening on ws://localhost:{EngineServer.Port}, c:\\ is {engine.Root}. Ctrl+C stops it.");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.Wait();
            engine.Stop();
        }
    }
}

/*
 * Runs full, quick, custom and stopped scans over temporary folder trees and checks the progress
 * and finish messages the engine sends back, plus the quarantine entry an infected file leaves.
 * Scan gathers the messages of one scan on its own connection, MakeTree builds a tree whose counts
 * tell the scan kinds apart, and the fixture's Engine.Root points the engine at that tree. The
 * folder view model's lazy loading and three-state checkboxes, and the name-shortening helper, are
 * tested without the engine.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalveTro.Engine;
using DalveTro.Infrastructure;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using Xunit;
using static DalveTro.Tests.Helpers;

namespace DalveTro.Tests
{
    [Collection("engine")]
    public class ScanTests
    {
        /// <summary>
        /// Kept so tests can point the engine's Root at a temporary tree before scanning.
        /// </summary>
        private readonly EngineFixture _fixture;

        public ScanTests(EngineFixture fixture) => _fixture = fixture;

        /// <summary>
        /// Runs a scan to its finish and returns its progress and finish messages.
        /// </summary>
        private static (List<ScanningDetail> files, ScanningFinishDetail finish) Scan(System.Func<AppSocket, bool> start)
        {
            var socket = Connect();
            var files = new List<ScanningDetail>();
            ScanningFinishDetail finish = null;
            socket.OnScaning += (sender, detail) => files.Add(detail.Data);
            socket.OnScanningFinish += (sender, finishing) => finish = finishing.Data;
            start(socket);
            WaitFor(() => finish != null);
            socket.Close();
            return (files, finish);
        }

        /// <summary>
        /// top: clean.txt, eicar.com; top/sub: deep.txt
        /// </summary>
        private static string MakeTree()
        {
            var folder = MakeFolder();
            File.WriteAllText(Path.Combine(folder, "clean.txt"), "nothing here");
            // eicar.com holds EngineServer.Eicar, the one file the scans below count as infected;
            // the sub folder tells quick scans apart from full ones.
            File.WriteAllText(Path.Combine(folder, "eicar.com"), EngineServer.Eicar);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "deep.txt"), "nothing here either");
            return folder;
        }

        [Fact]
        public void FullScanWalksTheTreeCountsAndQuarantinesTheInfectedFile()
        {
            var folder = MakeTree();
            _fixture.Engine.Root = folder;

            // With Root set to the tree, a scan of c:\ reaches exactly its three files, as the
            // counts below require.
            var (files, finish) = Scan(socket => socket.FullScan(@"c:\"));

            Assert.Equal(3, files.Count);
            // Scanned is a running count carried on each progress message, so three files give 1,
            // 2, 3.
            Assert.Equal(new long[] { 1, 2, 3 }, files.Select(x => x.Scanned));
            var infected = Assert.Single(files, x => x.Infected);
            Assert.EndsWith("eicar.com", infected.Name);
            Assert.Equal(1, files.Last().TotalInfected);
            Assert.False(finish.IsStopped);
            Assert.False(finish.IsQuickScan);
            Assert.Equal(3, finish.Scanned);
            Assert.Equal(1, finish.TotalInfected);

            var socket = Connect();
            ResultQuarantine quarantine = null;
            socket.OnResultQuarantine += (sender, result) => quarantine = result;
            socket.GetQuarantine();
            WaitFor(() => quarantine != null);
            Assert.Contains(quarantine.Data.Files, x => x.Source == infected.Name && x.QuarantineName != null);
            // The quarantined entry is removed so the shared engine's quarantine does not keep it.
            socket.DeleteQuarantineFileByName(infected.Name);
            socket.Close();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void QuickScanStopsAtTheTopLevelAndCustomScanCoversEachPath()
        {
            var folder = MakeTree();
            var other = MakeTree();
            _fixture.Engine.Root = folder;

            var (quick, quickFinish) = Scan(socket => socket.QuickScan(@"c:\"));
            // Only the two top-level files are scanned; sub/deep.txt is skipped.
            Assert.Equal(2, quick.Count);
            Assert.True(quickFinish.IsQuickScan);

            var (custom, customFinish) = Scan(socket => socket.CustomScan(new[] { folder, Path.Combine(other, "sub") }));
            // Three files under folder plus deep.txt under other/sub gives 4, and only folder's
            // eicar.com is infected, because other's lies outside other/sub.
            Assert.Equal(4, custom.Count);
            Assert.Contains(custom, x => x.Name.StartsWith(other));
            Assert.Equal(1, customFinish.TotalInfected);
            Directory.Delete(folder, true);
            Directory.Delete(other, true);
        }

        [Fact]
        public void StopScanEndsALongScanAsStopped()
        {
            var folder = MakeFolder(200);

            var (files, finish) = Scan(socket =>
            {
                socket.CustomScan(new[] { folder });
                // The stop is sent straight after the start, so the 200-file scan ends early and
                // reports itself as stopped.
                return socket.StopScan();
            });

            Assert.True(finish.IsStopped);
            Assert.True(finish.Scanned < 200);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FolderTreeChecksChildrenAndMakesParentsFollowThem()
        {
            var folder = MakeFolder();
            foreach (var name in new[] { "a", "b", Path.Combine("a", "x") })
                Directory.CreateDirectory(Path.Combine(folder, name));
            // Children are only loaded when IsExpand is set, so each level is expanded before it
            // is inspected.
            var root = FolderViewModel.CreateFolders().First();
            root.Path = folder;

            root.IsExpand = true;
            Assert.Equal(new[] { "a", "b" }, root.Children.Select(x => x.Name).OrderBy(x => x));
            var a = root.Children.Single(x => x.Name == "a");
            var b = root.Children.Single(x => x.Name == "b");
            a.IsExpand = true;
            var x = Assert.Single(a.Children);

            root.IsChecked = true;
            Assert.True(a.IsChecked);
            Assert.True(b.IsChecked);

            b.IsChecked = false;
            // Checks cascade down and states roll up: with a checked and b unchecked, the root is
            // indeterminate (null).
            Assert.Null(root.IsChecked);

            a.IsChecked = false;
            Assert.False(root.IsChecked);
            // Unchecking a, the last checked child, clears the root and cascades down to x.
            Assert.False(x.IsChecked);

            x.IsChecked = true;
            // Checking x, a's only child, makes a checked again while b keeps the root
            // indeterminate.
            Assert.True(a.IsChecked);
            Assert.Null(root.IsChecked);
            Directory.Delete(folder, true);

            // A folder that can no longer be read expands to nothing.
            b.IsExpand = true;
            Assert.Empty(b.Children);
        }

        [Fact]
        public void RightKeepsTheEndOfALongName()
        {
            var name = new string('a', 10) + new string('b', 50);
            // Right keeps the last max characters and appends "...": 10 a's plus 50 b's with max
            // 50 becomes 50 b's and "..." (53 characters), while a name within the limit is
            // returned unchanged.
            Assert.Equal(new string('b', 50) + "...", FullScanViewModel.Right(name, 50));
            Assert.Equal("short", FullScanViewModel.Right("short", 50));
        }
    }
}

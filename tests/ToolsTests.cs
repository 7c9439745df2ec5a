/*
 * Drives the quarantine and security-report view models against the shared engine, waiting on
 * socket replies instead of assuming when they arrive. Assertions look only at entries this test
 * added or at changes from a measured baseline, since the engine keeps state from other tests.
 */
using System.IO;
using System.Linq;
using System.Windows.Input;
using DalveTro.Engine;
using DalveTro.Infrastructure;
using Xunit;
using static DalveTro.Tests.Helpers;

namespace DalveTro.Tests
{
    [Collection("engine")]
    public class ToolsTests
    {
        public ToolsTests(EngineFixture fixture) { }

        [Fact]
        public void QuarantineAddsByPathAndRestoreAndDeleteTakeOff()
        {
            var socket = Connect();
            var quarantine = new QuarantineViewModel(null, socket);
            // GUID names keep these entries apart from any left by other tests; the paths are
            // never written to disk here.
            var first = Path.Combine(Path.GetTempPath(), "first-" + System.Guid.NewGuid());
            var second = Path.Combine(Path.GetTempPath(), "second-" + System.Guid.NewGuid());

            foreach (var path in new[] { first, second })
            {
                // FileName holds one path, so each path is added with its own Add command.
                quarantine.FileName = path;
                ((ICommand)quarantine.DoButton).Execute("Add");
            }
            WaitFor(() => quarantine.Files.Count(x => x.Source == first || x.Source == second) == 2);

            quarantine.RestoreFile.Execute(quarantine.Files.Single(x => x.Source == first));
            WaitFor(() => quarantine.Files.All(x => x.Source != first));
            quarantine.DeleteFile.Execute(quarantine.Files.Single(x => x.Source == second));
            WaitFor(() => quarantine.Files.All(x => x.Source != second));
            socket.Close();
        }

        [Fact]
        public void SecurityReportCountsWhatAScanFound()
        {
            var folder = MakeFolder(1);
            File.WriteAllText(Path.Combine(folder, "eicar.com"), EngineServer.Eicar);
            var socket = Connect();
            var report = new SecurityReportViewModel(null, socket);
            var replies = 0;
            var finished = false;
            socket.OnSecurityReport += (sender, result) => replies++;
            socket.OnScanningFinish += (sender, finishing) => finished = true;
            report.OnShow();
            // replies counts report messages so the second OnShow's reply can be told from the
            // first.
            WaitFor(() => replies == 1);
            var before = report.Applications;

            socket.CustomScan(new[] { folder });
            WaitFor(() => finished);
            report.OnShow();
            WaitFor(() => replies == 2);
            // After scanning a folder holding one infected file, the second report's Applications
            // is exactly one above the first.
            Assert.Equal(before + 1, report.Applications);
            socket.Close();
            Directory.Delete(folder, true);
        }
    }
}

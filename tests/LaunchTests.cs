/*
 * Runs the real executable end to end: each test installs an app into a fresh temporary HOME
 * through the install-app script, runs ZalraNia.exe under mono with a --url argument, then reads
 * the link file under AppData/LocalLow/galviLia and counts processes started from the install
 * folder. Run is the one path for starting children; both the script and ZalraNia go through it,
 * so both get the same HOME. Dispose kills the app processes found under that HOME before deleting
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ZalraNia.Tests {
    /// <summary>
    /// Runs the built ZalraNia.exe under mono as the browser does, in a child process with a HOME
    /// of its own, where stubs/install-app has installed the stand-in app. The child inherits the
    /// rest of the start command's environment (DISPLAY, LD_LIBRARY_PATH, MONO_IOMAP) from the
    /// test host.
    /// </summary>
    public class LaunchTests : IDisposable {

        /// <summary>
        /// Four levels up from the test output directory, so this depends on the build output
        /// layout.
        /// </summary>
        private static readonly string s_stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes; with one instance per test, each test
        /// gets its own HOME.
        /// </summary>
        private readonly string m_home = Path.Combine(Path.GetTempPath(), "zalrania-test-" + Guid.NewGuid().ToString("N"));

        public void Dispose() {
            // App processes are matched by executable path prefix, so only apps started from this
            // test's HOME are killed, and they are stopped before their folder is deleted.
            foreach(Process app in AppProcesses(m_home)) {
                app.Kill();
            }
            Directory.Delete(m_home, true);
        }

        private int Run(string fileName, string arguments) {
            // UseShellExecute must be false for EnvironmentVariables to apply; only HOME is
            // overridden, the rest is inherited.
            var startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false };
            startInfo.EnvironmentVariables["HOME"] = m_home;
            using(Process process = Process.Start(startInfo)) {
                // After 60 s the child is killed, and if it still is not seen as exited the result
                // is -1, so a hung child fails the test's exit-code check instead of blocking it.
                if(!process.WaitForExit(60000)) {
                    process.Kill();
                }
                return process.HasExited ? process.ExitCode : -1;
            }
        }

        private string Install(string channel, string type, string fullName) {
            // For example, "Beta Studio 1.0" installs into AppData/Local/Programs/Zaltaza Studio
            // Beta, and the returned executable path serves as the prefix for finding the app's
            // processes.
            Assert.Equal(0, Run("bash", "\"" + Path.Combine(s_stubs, "install-app") + "\" " + channel + " " + type + " 1.0"));
            return Path.Combine(m_home, "AppData/Local/Programs", fullName, fullName);
        }

        private int RunZalraNia(string url) {
            // The whole --url= argument is quoted, so a link's ? and = stay in a single argument.
            return Run("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalraNia.exe") + "\" \"--url=" + url + "\"");
        }

        private string LinkFile(string fullName, string fileName) {
            return File.ReadAllText(Path.Combine(m_home, "AppData/LocalLow/galviLia", fullName, fileName));
        }

        /// <summary>
        /// The running processes whose executable lies under the given path.
        /// </summary>
        private static List<Process> AppProcesses(string pathStart) {
            var found = new List<Process>();
            foreach(Process p in Process.GetProcesses()) {
                try {
                    // Reading MainModule throws for processes that have ended or cannot be
                    // inspected; those are skipped.
                    if(p.MainModule.FileName.StartsWith(pathStart)) {
                        found.Add(p);
                    }
                }
                catch(Exception) {
                    // ended meanwhile, or not readable
                }
            }
            return found;
        }

        private static List<Process> WaitForApp(string appPath) {
            // Polls at most 50 times at 100 ms, about 5 s, stopping as soon as one app process
            // appears.
            for(int i = 0; i < 50 && AppProcesses(appPath).Count == 0; i++) {
                Thread.Sleep(100);
            }
            return AppProcesses(appPath);
        }

        // J1
        [Fact]
        public void JoinLinkWritesFileAndStartsApp() {
            string appPath = Install("Beta", "Studio", "Zaltaza Studio Beta");
            Assert.Equal(0, RunZalraNia("zaltaza-beta://join/4711?password=ab"));
            // Only the prefix is compared because the creation timestamp follows.
            Assert.StartsWith("{\"code\":\"4711\", \"password\":\"ab\",", LinkFile("Zaltaza Studio Beta", "meeting-join.json"));
            Assert.Single(WaitForApp(appPath));
        }

        // J2
        [Fact]
        public void ProjectLinkWritesFileAndStartsApp() {
            string appPath = Install("Release", "Viewer", "Zaltaza Viewer");
            Assert.Equal(0, RunZalraNia("zaltaza://project/tok1"));
            Assert.Equal("{\"shareToken\":\"tok1\"}", LinkFile("Zaltaza Viewer", "project-share.json"));
            Assert.Single(WaitForApp(appPath));
        }

        // J3: the running app is brought forward instead of a second one started.
        [Fact]
        public void LinkWhileAppRunsRewritesFileAndStartsNoSecondApp() {
            string appPath = Install("Release", "Viewer", "Zaltaza Viewer");
            Assert.Equal(0, RunZalraNia("zaltaza://project/tok1"));
            // The app must already be running here, so the second link meets a running instance.
            Assert.Single(WaitForApp(appPath));

            Assert.Equal(0, RunZalraNia("zaltaza://project/tok2"));
            Assert.Equal("{\"shareToken\":\"tok2\"}", LinkFile("Zaltaza Viewer", "project-share.json"));
            // Gives a wrongly started second process time to appear before counting.
            Thread.Sleep(500);
            Assert.Single(AppProcesses(appPath));
        }

    }
}

/*
 * Checks that LaunchHelper writes link files as JSON under HOME's AppData/LocalLow/galviLia, in a
 * folder named after app type and channel, and writes nothing for an unknown app type. xUnit makes
 * a new instance per test, and Dispose removes galviLia after each one, so no test sees another's
 * files.
 */
using System;
using System.IO;
using Xunit;
using ZalraNia;

namespace ZalraNia.Tests {
    /// <summary>
    /// Runs with the shell32 stand-in, whose LocalLow folder lies under the test host's own HOME,
    /// tests/bin/home (see the project file).
    /// </summary>
    public class LaunchHelperTests : IDisposable {

        private readonly string m_galviLia = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "AppData/LocalLow/galviLia");

        public void Dispose() {
            if(Directory.Exists(m_galviLia)) {
                // Recursive delete, since the folder holds per-app subfolders with files in them.
                Directory.Delete(m_galviLia, true);
            }
        }

        [Fact]
        public void LinkFilesAreWrittenIntoTheAppsFolder() {
            Assert.True(LaunchHelper.CreateMeetingFileInLocalLowPath(AppType.Studio, AppReleaseChannel.Beta, 4711, "a\"b\\c"));
            string meeting = File.ReadAllText(Path.Combine(m_galviLia, "Zaltaza Studio Beta/meeting-join.json"));
            // The password's quote and backslash must appear escaped as \" and \\ in the file, and
            // the text ends with the creationData timestamp followed by "}.
            string start = "{\"code\":\"4711\", \"password\":\"a\\\"b\\\\c\", \"creationData\":\"";
            Assert.StartsWith(start, meeting);
            // Cutting the prefix and trimming the closing quote and brace leaves only the
            // timestamp; Duration makes the one-minute window hold on either side of now.
            DateTime created = DateTime.Parse(meeting.Substring(start.Length).TrimEnd('"', '}'));
            Assert.True((DateTime.Now - created).Duration() < TimeSpan.FromMinutes(1));

            // A Release Viewer writes to "Zaltaza Viewer" with no channel suffix, unlike the Beta
            // Studio folder above.
            Assert.True(LaunchHelper.CreateProjectShareFileInLocalLowPath(AppType.Viewer, AppReleaseChannel.Release, "tok"));
            Assert.Equal("{\"shareToken\":\"tok\"}", File.ReadAllText(Path.Combine(m_galviLia, "Zaltaza Viewer/project-share.json")));
        }

        [Fact]
        public void UnknownAppTypeWritesNothing() {
            Assert.False(LaunchHelper.CreateProjectShareFileInLocalLowPath(AppType.Unknown, AppReleaseChannel.Release, "tok"));
            // Holds only because Dispose cleared the folder after any earlier test.
            Assert.False(Directory.Exists(m_galviLia));
        }

    }
}

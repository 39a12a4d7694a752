/*
 * Checks ParameterHelper.GetInfosFromParameter: the --url= prefix and the protocol pick the
 * channel, join links give a numeric code and password, and project links keep everything after
 * project/ as the token. Malformed input gives null, and the foo case also adds an error entry to
 * Debug's log, which FRM_main shows. The assembly attribute stops xUnit from running any tests of
 * this assembly in parallel.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalraNia;

// Debug's log, HOME and the registry are shared by the whole test process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalraNia.Tests {
    public class ParameterTests {

        // J5: an invalid link is logged and the main window shows the log.
        [Fact]
        public void InvalidLinkIsLoggedAndShownInMainWindow() {
            // Clearing first lets the whole log text be compared with the window below.
            Debug.Clear();
            Assert.Null(ParameterHelper.GetInfosFromParameter("--url=foo://x"));
            Assert.Contains("[ERR_ParameterHelper_100]", Debug.GetLogText());

            using(var form = new FRM_main()) {
                // Single fails if the form has no TextBox or more than one at top level.
                TextBox log = form.Controls.OfType<TextBox>().Single();
                Assert.Equal(Debug.GetLogText(), log.Text);
                Assert.True(log.ReadOnly && log.Multiline);
            }
        }

        [Theory]
        [InlineData("--url=zaltaza://join/1?password=a", AppReleaseChannel.Release)]
        [InlineData("--url=zaltaza-beta://join/1?password=a", AppReleaseChannel.Beta)]
        [InlineData("--url=zaltaza-alpha://join/1?password=a", AppReleaseChannel.Alpha)]
        public void ProtocolGivesChannel(string param, AppReleaseChannel channel) {
            // The result is dereferenced directly, so a null result fails the test with an
            // exception.
            Assert.Equal(channel, ParameterHelper.GetInfosFromParameter(param).appChannel);
        }

        [Fact]
        public void JoinLinkGivesCodeAndPassword() {
            // IsType requires the exact type and returns the cast object.
            var join = Assert.IsType<ParameterObjectMeetingJoin>(ParameterHelper.GetInfosFromParameter("--url=zaltaza://join/4711?password=ab"));
            Assert.Equal(4711, join.code);
            Assert.Equal("ab", join.password);
        }

        [Fact]
        public void ProjectLinkKeepsWholeToken() {
            // Slash and question mark stay in the token here, whereas in a join link the ? starts
            // the password part.
            var project = Assert.IsType<ParameterObjectProjectShare>(ParameterHelper.GetInfosFromParameter("--url=zaltaza-beta://project/ab/c?d"));
            Assert.Equal("ab/c?d", project.shareToken);
        }

        /// <summary>
        /// Cases: empty input, missing --url= prefix, non-numeric code, empty password, empty
        /// token.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("zaltaza://join/1?password=a")]
        [InlineData("--url=zaltaza://join/x1?password=a")]
        [InlineData("--url=zaltaza://join/1?password=")]
        [InlineData("--url=zaltaza://project/")]
        public void InvalidLinksGiveNothing(string param) {
            Assert.Null(ParameterHelper.GetInfosFromParameter(param));
        }

    }
}

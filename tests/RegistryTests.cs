using Microsoft.Win32;
using System;
using Xunit;
using ZalraNia;

namespace ZalraNia.Tests {
    /// <summary>
    /// The test host's HOME is tests/bin/home (see the project file), so these keys are apart from
    /// the user's own.
    /// </summary>
    public class RegistryTests : IDisposable {

        private const string KEY = @"SOFTWARE\Classes\zaltaza-alpha";

        public void Dispose() {
            Registry.CurrentUser.DeleteSubKeyTree(KEY, false);
        }

        // J4: without a usable installed app, Program shows the download prompt.
        [Fact]
        public void MissingKeyOrAppFileIsNotInstalled() {
            Registry.CurrentUser.DeleteSubKeyTree(KEY, false);
            Assert.False(RegistryHelper.GetRegistryInfos(AppReleaseChannel.Alpha, out _, out _, out _));

            using(RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY)) {
                key.SetValue("AppType", "Viewer");
                key.SetValue("AppVersion", "1.0");
                key.SetValue("AppPath", "/nonexistent/Zaltaza Viewer Alpha");
            }
            AppType appType;
            Assert.False(RegistryHelper.GetRegistryInfos(AppReleaseChannel.Alpha, out appType, out _, out _));
            Assert.Equal(AppType.Viewer, appType);
        }

    }
}

/*
 * Reads the installed app's details from the current user's class key named after the channel's
 * scheme, e.g. SOFTWARE\Classes\zaltaza-beta for Beta. It reads the AppType, AppVersion and
 * AppPath values. It succeeds only when the type is known, the version is non-empty and the path
 * names an existing file. Each problem is logged, and the outputs stay at their defaults.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;

namespace ZalraNia {
    public static class RegistryHelper {

        #region Vars

        private const string ERR_RegistryHelper_100 = "[ERR_RegistryHelper_100] - No app path found!";
        private const string ERR_RegistryHelper_101 = "[ERR_RegistryHelper_101] - File does not exists!";
        private const string ERR_RegistryHelper_102 = "[ERR_RegistryHelper_102] - There was an exception checking the app path!";
        private const string ERR_RegistryHelper_103 = "[ERR_RegistryHelper_103] - Invalid app type!";

        #endregion

        public static bool GetRegistryInfos(AppReleaseChannel appChannel, out AppType appType, out string appVersion, out string appPath) {
            appType = AppType.Unknown;
            appVersion = string.Empty;
            appPath = string.Empty;

            // ChannelToProtocolName maps Unknown to the release scheme, so an Unknown channel
            // reads the release key.
            string keyName = @"SOFTWARE\Classes\" + AppChannelHelper.ChannelToProtocolName(appChannel);
            try {
                // A missing key makes OpenSubKey return null, and the exception from using it
                // lands in the catch below, so the result is false.
                using(RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName)) {

                    // The string cast means a value stored with another registry type throws and
                    // is handled by the catch. An unknown type is logged but does not stop the
                    // other reads.
                    appType = AppChannelHelper.GetAppTypeFromString((string)key.GetValue("AppType", string.Empty));
                    if(appType == AppType.Unknown) {
                        Debug.LogError(ERR_RegistryHelper_103);
                    }

                    appVersion = (string)key.GetValue("AppVersion", string.Empty);

                    string appPathStr = (string)key.GetValue("AppPath", string.Empty);
                    if(!string.IsNullOrEmpty(appPathStr)) {
                        // Only existence is checked, and a path to a missing file leaves appPath
                        // empty.
                        if(File.Exists(appPathStr)) {
                            appPath = appPathStr;
                        }
                        else {
                            Debug.LogError(ERR_RegistryHelper_101 + " appState:" + appChannel.ToString() + " appPath:" + appPathStr);
                        }
                    }
                    else {
                        Debug.LogError(ERR_RegistryHelper_100 + " appState:" + appChannel.ToString() + " searched for:" + keyName);
                    }

                }
            }
            catch(Exception ex) {
                Debug.LogError(ERR_RegistryHelper_102 + " keyName:" + keyName + " err:" + ex.Message);
            }

            // Example: type Studio, version "1.2" and an existing path give true. An empty version
            // alone gives false.
            return appType != AppType.Unknown && !string.IsNullOrEmpty(appVersion) && !string.IsNullOrEmpty(appPath);
        }

    }
}

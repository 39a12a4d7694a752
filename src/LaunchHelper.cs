/*
 * Starts the target app and hands it request data by writing small JSON files into a folder under
 * LocalLow. That folder is separate for each app type and channel. The two Create methods build
 * the JSON text, passing string values through EscapeJsonString, and then share
 * WriteToLocalLowPath. WriteToLocalLowPath takes the folder name from
 * AppChannelHelper.GetFullAppName and creates the folder on demand. Failures caught here come back
 * as false plus a Debug log entry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZalraNia {
    public static class LaunchHelper {

        #region Vars

        private const string ERR_LaunchHelper_100 = "[ERR_LaunchHelper_100] - There was an error launching the app!";
        private const string ERR_LaunchHelper_101 = "[ERR_LaunchHelper_101] - Could not create info file directory!";
        private const string ERR_LaunchHelper_102 = "[ERR_LaunchHelper_102] - Could not write info file!";
        private const string ERR_LaunchHelper_103 = "[ERR_LaunchHelper_103] - Could not create meeting info file!";
        private const string ERR_LaunchHelper_104 = "[ERR_LaunchHelper_104] - Could not write meeting join info file!";
        private const string ERR_LaunchHelper_105 = "[ERR_LaunchHelper_105] - Could not write project share info file!";
        private const string ERR_LaunchHelper_106 = "[ERR_LaunchHelper_106] - Invalid appType and/or channel!";

        #endregion

        /// <summary>
        /// With shell execute the path is started by the shell. The working directory is set to the
        /// executable's own folder. Disposing the Process only releases this side's handle, and the
        /// started app keeps running.
        /// </summary>
        public static bool LaunchAppShellExecute(string exePath, string param = "") {
            bool launched = false;
            try {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.Arguments = param;
                startInfo.CreateNoWindow = true;
                startInfo.FileName = exePath;
                startInfo.WorkingDirectory = Path.GetDirectoryName(exePath);
                startInfo.UseShellExecute = true;
                using(Process proc = new Process() { StartInfo = startInfo }) {
                    proc.Start();
                }

                launched = true;
            }
            catch(Exception ex) {
                Debug.LogError(ERR_LaunchHelper_100 + " exePath:" + exePath + " param:" + param + " err:" + ex.Message);
            }
            return launched;
        }

        private static string EscapeJsonString(string value) {
            if(value == null) {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach(char c in value) {
                switch(c) {
                    case '"':
                        sb.Append("\\\"");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    default:
                        if(c < 0x20 || c == '\u2028' || c == '\u2029') {
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        }
                        else {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Files go to LocalLow\galviLia\&lt;full app name&gt;, so each app type and channel has its
        /// own folder. Example: Viewer on Alpha uses "galviLia\Zaltaza Viewer Alpha".
        /// </summary>
        private static bool WriteToLocalLowPath(AppType appType, AppReleaseChannel appChannel, string fileName, string fileContent) {
            string appFullName = AppChannelHelper.GetFullAppName(appType, appChannel);
            // Unknown type or channel yields an empty name. Stopping here keeps an invalid pair
            // from writing into the shared galviLia parent folder.
            if(string.IsNullOrEmpty(appFullName)) {
                Debug.LogError(ERR_LaunchHelper_106 + " appType:" + appType.ToString() + " appChannel:" + appChannel.ToString());
                return false;
            }

            // Unlike the steps below, this lookup is not wrapped, so its exception reaches the
            // caller.
            string pathStr = Path.Combine(IOHelper.GetLocalLowPath(), "galviLia\\" + appFullName);

            //check if directory exists, create if not
            if(!Directory.Exists(pathStr)) {
                try {
                    Directory.CreateDirectory(pathStr);
                }
                catch(Exception ex) {
                    Debug.LogError(ERR_LaunchHelper_101 + " path:" + pathStr + " err:" + ex.Message);
                    return false;
                }
            }

            //write file
            string path = Path.Combine(pathStr, fileName);
            try {
                // WriteAllText replaces an existing file of the same name, so only the latest
                // request of each kind is kept.
                File.WriteAllText(path, fileContent);
            }
            catch(Exception ex) {
                Debug.LogError(ERR_LaunchHelper_102 + " path:" + path + " err:" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The code is written as a quoted string, and doubled braces in the format are literal
        /// braces. Example: code 42 and password p"w give {"code":"42", "password":"p\"w",
        /// "creationData":"&lt;local time in round-trip o format&gt;"}.
        /// </summary>
        public static bool CreateMeetingFileInLocalLowPath(AppType appType, AppReleaseChannel appChannel, int code, string password) {
            //Create file
            string content = string.Empty;
            try {
                content = string.Format("{{\"code\":\"{0}\", \"password\":\"{1}\", \"creationData\":\"{2}\"}}",
                    code, EscapeJsonString(password), DateTime.Now.ToString("o"));
            }
            catch(Exception ex) {
                Debug.LogError(ERR_LaunchHelper_103 + " err:" + ex.Message);
                return false;
            }

            //write to LocalLowPath
            if(!WriteToLocalLowPath(appType, appChannel, "meeting-join.json", content)) {
                // WriteToLocalLowPath has already logged the specific cause, so this line adds the
                // overall context.
                Debug.LogError(ERR_LaunchHelper_104);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Example: token abc gives {"shareToken":"abc"}. A formatting failure here reuses the
        /// meeting-file error code 103.
        /// </summary>
        public static bool CreateProjectShareFileInLocalLowPath(AppType appType, AppReleaseChannel appChannel, string shareToken) {
            //Create file
            string content = string.Empty;
            try {
                content = string.Format("{{\"shareToken\":\"{0}\"}}", EscapeJsonString(shareToken));
            }
            catch(Exception ex) {
                Debug.LogError(ERR_LaunchHelper_103 + " err:" + ex.Message);
                return false;
            }

            //write to LocalLowPath
            if(!WriteToLocalLowPath(appType, appChannel, "project-share.json", content)) {
                Debug.LogError(ERR_LaunchHelper_105);
                return false;
            }

            return true;
        }

    }
}

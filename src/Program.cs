/*
 * Handles a launch link. It reads the first command-line argument and parses it into a
 * meeting-join or project-share request. It then finds the installed app for that channel in the
 * registry and writes the request file. Finally it either focuses a running instance or starts the
 * app. CallApp must run first: on true Main exits with no UI. On false Main shows a download
 * prompt if the registry lookup set the download fields, and otherwise opens the main form.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace ZalraNia {
    static class Program {

        #region Vars

        private const string ERR_Program_100 = "[ERR_Program_100] - No valid arguments given!";
        private const string ERR_Program_101 = "[ERR_Program_101] - Could not write project share info file!";
        private const string ERR_Program_102 = "[ERR_Program_102] - Could not write meeting join info file!";
        private const string ERR_Program_103 = "[ERR_Program_103] - Could not start Zaltaza app!";
        private const string ERR_Program_104 = "[ERR_Program_104] - Could not find matching Zaltaza app type!";

        /// <summary>
        /// Set only when the registry lookup fails, together with the channel to name in the
        /// prompt. Main reads both after CallApp returns false.
        /// </summary>
        private static bool m_downloadVersion;
        private static AppReleaseChannel m_neededAppStateToDownload;
        #endregion

        private static bool CallApp() {

            Debug.LogLine();
            Debug.Log(Application.ProductName + " " + Application.ProductVersion);
            Debug.Log("Started at:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            Debug.LogLine();

            AppReleaseChannel appChannel = AppReleaseChannel.Unknown;

            // Get command line arguments 
            // args 0 will always be the main program file
            String[] colArguments = Environment.GetCommandLineArgs();
            string commandLineArg = string.Empty;
            if(colArguments != null && colArguments.Length > 1) {
                // Only the first real argument is used, and any further ones are ignored.
                commandLineArg = colArguments[1];
            }

            //Get info from parameter/arg
            ParameterObjectBase infosFromParam = ParameterHelper.GetInfosFromParameter(commandLineArg);

            AppType appType = AppType.Unknown;
            string appVersion = string.Empty;
            string appPath = string.Empty;
            if(infosFromParam != null) {
                appChannel = infosFromParam.appChannel;

                //Check registry for installed apps
                if(!RegistryHelper.GetRegistryInfos(appChannel, out appType, out appVersion, out appPath)) {
                    m_downloadVersion = true;
                    m_neededAppStateToDownload = appChannel;
                    return false;
                }
                if(appType == AppType.Unknown) {
                    Debug.LogError(ERR_Program_104 + " channel:" + appChannel.ToString());
                    return false;
                }

                //check type
                if(infosFromParam is ParameterObjectMeetingJoin) {
                    var meetingParamObj = infosFromParam as ParameterObjectMeetingJoin;

                    //create file in localLowPath
                    if(!LaunchHelper.CreateMeetingFileInLocalLowPath(appType, appChannel, meetingParamObj.code, meetingParamObj.password)) {
                        Debug.LogError(ERR_Program_102 + " appChannel:" + appChannel.ToString());
                        return false;
                    }
                }
                if(infosFromParam is ParameterObjectProjectShare) {
                    var projectParamObj = infosFromParam as ParameterObjectProjectShare;

                    //create file in localLowPath
                    if(!LaunchHelper.CreateProjectShareFileInLocalLowPath(appType, appChannel, projectParamObj.shareToken)) {
                        Debug.LogError(ERR_Program_101 + " appChannel:" + appChannel.ToString());
                        return false;
                    }
                }

            }

            // Reached with null whenever parsing failed.
            if(infosFromParam == null || infosFromParam.appChannel == AppReleaseChannel.Unknown) {
                Debug.LogError(ERR_Program_100 + " args:" + colArguments.Length);
                return false;
            }

            //Check for existing process
            bool processAlreadyOpen = false;
            Process process = null;
            if(!string.IsNullOrEmpty(appPath)) {
                processAlreadyOpen = IOHelper.IsProcessOpen(appPath, out process);
            }
            else {
                return false;
            }

            //Check if launch or bring to front
            if(processAlreadyOpen) {
                return IOHelper.SetProcessWindowFocus(process);
            }
            else {
                //Launch app
                if(!LaunchHelper.LaunchAppShellExecute(appPath)) {
                    Debug.LogError(ERR_Program_103 + " appPath:" + appPath);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {
            // On success the launcher ends without creating any window.
            if(CallApp()) {
                Application.Exit();
                return;
            }

            // These settings must be applied before the first window or message box is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Debug.LogLine();
            Debug.Log("Please copy the text and send it to support@appvendor.example if you have problems launching Zaltaza.");

            // Example: Beta gives appState "(Beta) ", so the title reads "Zaltaza (Beta) not
            // found". Release leaves it empty, giving "Zaltaza not found".
            if(m_downloadVersion && m_neededAppStateToDownload != AppReleaseChannel.Unknown) {
                string appState = string.Empty;
                if(m_neededAppStateToDownload != AppReleaseChannel.Release) {
                    appState = "(" + m_neededAppStateToDownload.ToString() + ") ";
                }

                MessageBox.Show("Please download and install a Studio or Viewer version of the Zaltaza App " + appState + "from https://www.appvendor.example ", "Zaltaza " + appState + "not found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Application.Exit();
                return;
            }

            //Start Main Windows form
            Application.Run(new FRM_main());
        }
    }
}

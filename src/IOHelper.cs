/*
 * Wraps Windows shell and process calls: resolving the LocalLow folder through
 * SHGetKnownFolderPath, finding a running process by its executable path, and switching to that
 * process's window. IsProcessOpen hands back the Process that SetProcessWindowFocus then needs.
 * The process and window methods report failure as false, and the window call also adds an entry
 * to the Debug log. The folder lookup throws instead.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZalraNia {
    public static class IOHelper {

        #region Vars

        private const string ERR_IOHelper_100 = "[ERR_IOHelper_100] - Could not set window to foreground!";

        [DllImport("shell32.dll", EntryPoint = "SHGetKnownFolderPath")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath);
        /// <summary>
        /// Folder id that GetLocalLowPath hands to the shell.
        /// </summary>
        static Guid m_localLowGuid = new Guid("A520A1A4-1780-4FF6-BD18-167343C5AF16");
        private enum ShowWindowEnum {
            Hide = 0,
            ShowNormal = 1, ShowMinimized = 2, ShowMaximized = 3,
            Maximize = 3, ShowNormalNoActivate = 4, Show = 5,
            Minimize = 6, ShowMinNoActivate = 7, ShowNoActivate = 8,
            Restore = 9, ShowDefault = 10, ForceMinimized = 11
        };
        [DllImport("user32.dll", EntryPoint = "SwitchToThisWindow")]
        static extern void SwitchToThisWindow(IntPtr hWnd, bool fUnknown);

        #endregion

        /// <summary>
        /// A non-negative HRESULT means success. The path is copied into a managed string before
        /// the finally block frees the shell-allocated buffer with FreeCoTaskMem, and that block
        /// runs on both the success and the failure path. A failure HRESULT is turned into a thrown
        /// exception.
        /// </summary>
        private static string GetKnownFolderPath(Guid knownFolderId) {
            IntPtr pszPath = IntPtr.Zero;
            try {
                // Flags 0 and a zero token ask for the current user's folder with default
                // behaviour.
                int hr = SHGetKnownFolderPath(knownFolderId, 0, IntPtr.Zero, out pszPath);
                if(hr >= 0)
                    return Marshal.PtrToStringAuto(pszPath);
                throw Marshal.GetExceptionForHR(hr);
            } finally {
                if(pszPath != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(pszPath);
            }
        }

        public static string GetLocalLowPath() {
            return GetKnownFolderPath(m_localLowGuid);
        }

        /// <summary>
        /// Only processes whose name contains "Zaltaza " with the trailing space are compared, and
        /// the path match ignores case. The first match wins.
        /// </summary>
        public static bool IsProcessOpen(string exePath, out Process process) {
            process = null;
            // Snapshot of all processes. The name test runs first through &&, so MainModule is
            // read only for candidates.
            Process[] processArr = Process.GetProcesses();
            foreach(Process p in processArr) {
                try {
                    // A whole-path comparison, so another copy of the app installed elsewhere does
                    // not match.
                    if(p.ProcessName.Contains("Zaltaza ") && String.Equals(exePath, p.MainModule.FileName,StringComparison.OrdinalIgnoreCase)) {
                        process = p;
                        return true;
                    }
                }
                catch(Exception) {
                    // A process whose main module cannot be read (elevated, other user, bitness) is skipped.
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false only for a null process or when the native call throws. A process without
        /// a main window yields a zero handle, which is still passed on.
        /// </summary>
        public static bool SetProcessWindowFocus(Process process) {

            if(process == null) {
                return false;
            }

            IntPtr h = process.MainWindowHandle;

            int stepID = 0;
            try {
                SwitchToThisWindow(h, true);
                stepID = 1;
            }
            catch(Exception ex) {
                // The error text carries the handle and the step reached.
                Debug.LogError(ERR_IOHelper_100 + " stepID:" + stepID + " h:" + h.ToString() + " err:" + ex.Message);
                return false;
            }

            return true;
        }

    }
}

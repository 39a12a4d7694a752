/*
 * Collects log lines in one static in-memory StringBuilder instead of writing to a file or the
 * console. Log and LogError append in the same way. GetLogText returns everything gathered so far,
 * until Clear empties the buffer.
 */
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace ZalraNia {
    public static class Debug {

        #region Vars

        private const string LINE = "----";

        /// <summary>
        /// Static, so every helper writes into this one buffer for the whole process.
        /// </summary>
        private static StringBuilder m_sb = new StringBuilder();

        #endregion

        public static void Log(string message) {
            m_sb.AppendLine(message);
        }
        public static void LogLine() {
            Log(LINE);
        }

        public static void LogError(string message) {
            m_sb.AppendLine(message);
        }

        public static string GetLogText() {
            return m_sb.ToString();
        }

        public static void Clear() {
            m_sb.Clear();
        }

    }

}

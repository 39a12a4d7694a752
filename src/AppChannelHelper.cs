/*
 * Maps the app-type and release-channel enums to and from their text forms: type names read from
 * the registry, display names, and the URL scheme names that mark each channel.
 * ChannelToProtocolName and ProtocolNameToChannel mirror each other for the three known channels,
 * so a caller can detect a channel from a link and then strip exactly that scheme.
 * GetFullAppName's result also names the per-app folder that LaunchHelper writes into.
 */
using System;

namespace ZalraNia {
    public static class AppChannelHelper {

        #region Vars

        /// <summary>
        /// These scheme names double as registry class key names in RegistryHelper, so each channel
        /// has its own key.
        /// </summary>
        private const string PROTOCOL_RELEASE = "zaltaza";
        private const string PROTOCOL_BETA = "zaltaza-beta";
        private const string PROTOCOL_ALPHA = "zaltaza-alpha";

        #endregion

        /// <summary>
        /// Matching ignores case, so "studio" or "VIEWER" still map to their types. Null, empty or
        /// any other text gives Unknown.
        /// </summary>
        public static AppType GetAppTypeFromString(string str) {
            if(string.IsNullOrEmpty(str)) {
                return AppType.Unknown;
            }

            if(string.Compare(str, "Viewer", true) == 0) {
                return AppType.Viewer;
            }
            if(string.Compare(str, "Studio", true) == 0) {
                return AppType.Studio;
            }

            return AppType.Unknown;
        }

        /// <summary>
        /// Returns empty for Unknown or out-of-range values, which callers treat as invalid.
        /// Example: Studio on Beta gives "Zaltaza Studio Beta", Viewer on Release gives "Zaltaza
        /// Viewer".
        /// </summary>
        public static string GetFullAppName(AppType appType, AppReleaseChannel channel) {
            if(channel != AppReleaseChannel.Release && channel != AppReleaseChannel.Beta && channel != AppReleaseChannel.Alpha) {
                return string.Empty;
            }

            if(appType != AppType.Viewer && appType != AppType.Studio) {
                return string.Empty;
            }

            // Both enum values were checked above, so one of the two branches below always sets
            // the name.
            string appNameStr = string.Empty;
            if(appType == AppType.Viewer) {
                appNameStr = "Viewer";
            }
            if(appType == AppType.Studio) {
                appNameStr = "Studio";
            }

            string appStateStr = string.Empty;
            if(channel == AppReleaseChannel.Beta) {
                appStateStr = " Beta";
            }
            if(channel == AppReleaseChannel.Alpha) {
                appStateStr = " Alpha";
            }

            return string.Format("Zaltaza {0}{1}", appNameStr, appStateStr);
        }

        /// <summary>
        /// Any value other than Beta or Alpha, including Unknown, falls through to the release
        /// scheme, so the result is never empty. Example: Alpha gives "zaltaza-alpha".
        /// </summary>
        public static string ChannelToProtocolName(AppReleaseChannel channel) {
            string protocol = PROTOCOL_RELEASE;
            switch(channel) {
                case AppReleaseChannel.Beta:
                    protocol = PROTOCOL_BETA;
                    break;
                case AppReleaseChannel.Alpha:
                    protocol = PROTOCOL_ALPHA;
                    break;
            }
            return protocol;
        }

        public static AppReleaseChannel ProtocolNameToChannel(string url) {
            // The release prefix is checked with its colon, so "zaltaza:" cannot match a beta or
            // alpha link even though all three share the same start.
            if(url.StartsWith(PROTOCOL_RELEASE + ":")) {
                return AppReleaseChannel.Release;
            }
            if(url.StartsWith(PROTOCOL_BETA + ":")) {
                return AppReleaseChannel.Beta;
            }
            if(url.StartsWith(PROTOCOL_ALPHA + ":")) {
                return AppReleaseChannel.Alpha;
            }

            // Links without one of the three schemes followed by a colon give Unknown, which
            // ParameterHelper rejects.
            return AppReleaseChannel.Unknown;
        }


    }

}

/*
 * Turns the single command-line argument into a typed request. The argument must be "--url="
 * followed by a link. The scheme before the colon picks the channel, that scheme is stripped, and
 * the rest goes first to the meeting-join parser and then to the project-share parser. The first
 * non-null result wins. Missing, malformed or unknown-scheme input gives null and a log entry
 * here. A link matching neither form also gives null.
 */
using System;
using System.Diagnostics;

namespace ZalraNia {
    public static class ParameterHelper {

        #region Vars

        private const string ERR_ParameterHelper_100 = "[ERR_ParameterHelper_100] - Invalid app channel!";
        private const string ERR_ParameterHelper_101 = "[ERR_ParameterHelper_101] - No url!";
        private const string ERR_ParameterHelper_102 = "[ERR_ParameterHelper_102] - Invalid parameter!";

        private const string URL_PARAM = "--url=";

        #endregion

        public static ParameterObjectBase GetInfosFromParameter(string param) {
            if(string.IsNullOrEmpty(param)) {
                Debug.LogError(ERR_ParameterHelper_101);
                return null;
            }
            // The prefix test is case-sensitive, so "--URL=" is rejected.
            if(!param.StartsWith(URL_PARAM)) {
                Debug.LogError(ERR_ParameterHelper_102 + " param:" + param);
                return null;
            }

            string url = param.Substring(URL_PARAM.Length);

            AppReleaseChannel appChannel = AppChannelHelper.ProtocolNameToChannel(url);
            if(appChannel == AppReleaseChannel.Unknown) {
                Debug.LogError(ERR_ParameterHelper_100 + " url:" + url);
                return null;
            }
            string protocolName = AppChannelHelper.ChannelToProtocolName(appChannel);
            url = url.Substring(protocolName.Length);

            ParameterObjectMeetingJoin meetingObj = ParameterObjectMeetingJoin.CreateFromString(appChannel, url);
            if(meetingObj != null) {
                return meetingObj;
            }

            ParameterObjectProjectShare projectObj = ParameterObjectProjectShare.CreateFromString(appChannel, url);
            if(projectObj != null) {
                return projectObj;
            }

            return null;
        }

    }
}

/*
 * Parses the meeting-join link form "://join/<code>?password=<value>" into a numeric code and a
 * password. A link that is not a join link returns null without logging, so the caller can try
 * other forms. A join link with a bad shape is logged. The private constructor leaves
 * CreateFromString as the only way to build one.
 */
using System;

namespace ZalraNia {

    public class ParameterObjectMeetingJoin : ParameterObjectBase {

        #region Vars

        /// <summary>
        /// All three messages share the same text, and only their codes tell which check failed.
        /// </summary>
        private const string ERR_ParameterObjectMeetingJoin_100 = "[ERR_ParameterObjectMeetingJoin_100] - Invalid setup!";
        private const string ERR_ParameterObjectMeetingJoin_101 = "[ERR_ParameterObjectMeetingJoin_101] - Invalid setup!";
        private const string ERR_ParameterObjectMeetingJoin_102 = "[ERR_ParameterObjectMeetingJoin_102] - Invalid setup!";

        #endregion
        public int code {
            get;
            private set;
        }

        public String password {
            get;
            private set;
        }

        private ParameterObjectMeetingJoin() {

        }

        public static ParameterObjectMeetingJoin CreateFromString(AppReleaseChannel appChannel, string url) {
            if(string.IsNullOrEmpty(url)) {
                return null;
            }
            if(url.StartsWith("://join/") == false) {
                return null;
            }

            //Remove Join
            url = url.Substring("://join/".Length);

            //split into code and password
            var codePasswordArr = url.Split('?');
            // Exactly two parts are needed, so a second '?' anywhere makes three parts and fails.
            if(codePasswordArr == null || codePasswordArr.Length != 2) {
                Debug.LogError(ERR_ParameterObjectMeetingJoin_100 + " url:" + url);
                return null;
            }

            //codePasswordArr[0] should be a number
            int codeInt;
            // Example: "42" parses. "abc" fails, and so does a value outside the int range.
            if(!int.TryParse(codePasswordArr[0], out codeInt)) {
                Debug.LogError(ERR_ParameterObjectMeetingJoin_101 + " url:" + url);
                return null;
            }

            //codePasswordArr[1] should be "password=XXX"
            var passwordArr = codePasswordArr[1].Split('=');
            // A password containing '=' splits into more than two pieces and is rejected. The
            // value is not URL-decoded, so "%20" stays literal. Example: "password=abc" gives
            // "abc", while "pw=abc" fails.
            if(passwordArr == null || passwordArr.Length != 2 ||
                passwordArr[0].Equals("password") == false || string.IsNullOrEmpty(passwordArr[1])) {
                Debug.LogError(ERR_ParameterObjectMeetingJoin_102 + " url:" + url);
                return null;
            }

            return new ParameterObjectMeetingJoin() { appChannel = appChannel, code = codeInt, password = passwordArr[1] };
        }
    }

}

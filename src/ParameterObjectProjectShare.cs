/*
 * Parses "://project/<token>" links and keeps everything after the prefix as the share token, with
 * no further checks. Non-project links and empty tokens give null without logging.
 */
using System;

namespace ZalraNia {

    public class ParameterObjectProjectShare : ParameterObjectBase {

        #region Vars
        public string shareToken;
        #endregion

        private ParameterObjectProjectShare() {

        }

        public static ParameterObjectProjectShare CreateFromString(AppReleaseChannel appChannel, string url) {
            if(string.IsNullOrEmpty(url)) {
                return null;
            }
            if(url.StartsWith("://project/") == false) {
                return null;
            }

            //Remove project from string
            url = url.Substring("://project/".Length);

            //url should now only be the share token
            if(string.IsNullOrEmpty(url)) {
                return null;
            }

            return new ParameterObjectProjectShare() { appChannel = appChannel, shareToken = url };
        }
    }

}

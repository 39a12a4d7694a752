/*
 * Common base for parsed link requests. It carries the channel the link arrived on, which
 * subclasses set in their own factory methods.
 */
using System;

namespace ZalraNia {
    public class ParameterObjectBase {

        public enum Type : byte {
            Unknown = 0,
            MeetingJoin,
            ProjectShare
        }

        public Type type {
            get;
            protected set;
        }

        public AppReleaseChannel appChannel {
            get;
            protected set;
        }

    }

}

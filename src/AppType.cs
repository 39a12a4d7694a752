/*
 * App kinds read from the registry. Unknown is zero and marks an unreadable or unmatched value.
 */
namespace ZalraNia {
    public enum AppType : byte {
        Unknown = 0,
        Studio,
        Viewer
    }

}

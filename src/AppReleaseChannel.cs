/*
 * Release channels the launcher tells apart. Unknown is zero, so a default value means no valid
 * channel.
 */
namespace ZalraNia {
    public enum AppReleaseChannel : int {
        Unknown = 0,
        Release,
        Beta,
        Alpha
    }

}

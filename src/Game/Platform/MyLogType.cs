/*
 * Log categories that PlatformMgr.Log prints ahead of the text.
 */
namespace Game.Platform
{
    public enum MyLogType
    {
        LogTypeDebug,
    }
}

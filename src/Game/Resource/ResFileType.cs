/*
 * Resource file kinds; PlatformMgr passes the enum name to cloud sync as the kind.
 */
namespace Game.Resource
{
    public enum ResFileType
    {
        Type_playerdata,
    }
}

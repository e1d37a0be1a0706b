/*
 * Platform services on one shared instance (Instance is Inst): Log writes "type: text" to Unity's
 * log; OperateSyncFile hands the file to CloudSync under its file type's name, deleting it for
 * Operate_File_Del and storing it otherwise.
 */
using Game.Resource;
using UnityEngine;

namespace Game.Platform
{
    /// <summary>
    /// The phone platform: its log and its cloud file sync.
    /// </summary>
    public class PlatformMgr : SingletonObject<PlatformMgr>
    {
        public static PlatformMgr Instance
        {
            get
            {
                return Inst;
            }
        }

        public void Log(MyLogType type, string text)
        {
            Debug.Log(type + ": " + text);
        }

        public void OperateSyncFile(string name, ResFileType type, string path, OperateFileType operateType)
        {
            CloudSync.Sync(type.ToString(), path, operateType == OperateFileType.Operate_File_Del);
        }
    }
}

using System.IO;
using UnityEngine;

/// <summary>
/// Firmware waiting under persistentDataPath/update/&lt;part type&gt;/; a file's name without its
/// extension is its version.
/// </summary>
public class UpdateManager : SingletonObject<UpdateManager>
{
    public UpdateInfo GetUpdateInfo(TopologyPartType type)
    {
        string directory = Path.Combine(Application.persistentDataPath, "update", type.ToString());
        if (!Directory.Exists(directory))
        {
            return null;
        }
        string[] files = Directory.GetFiles(directory);
        if (files.Length == 0)
        {
            return null;
        }
        UpdateInfo info = new UpdateInfo(type);
        info.Init(Path.GetFileNameWithoutExtension(files[0]), files[0]);
        return info;
    }
}

/*
 * Robot paths are joined with "/" under persistentDataPath, with no check that anything exists:
 * GetDefaultStageTexPath("Bot", "1.png") gives persistentDataPath + "/default/Bot/stage/1.png".
 */
using UnityEngine;

namespace Game.Resource
{
    /// <summary>
    /// Robot files live under persistentDataPath/type/name; official models have type "default".
    /// </summary>
    public class ResourcesEx
    {
        public static string GetRobotPathForName(string type, string name)
        {
            return Application.persistentDataPath + "/" + type + "/" + name;
        }

        public static string GetDefaultRobotPathForName(string name)
        {
            return GetRobotPathForName("default", name);
        }

        public static string GetDefaultStageTexPath(string robotName, string fileName)
        {
            return GetDefaultRobotPathForName(robotName) + "/stage/" + fileName;
        }
    }
}

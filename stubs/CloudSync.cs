// Stand-in for the phone platform's cloud file sync, a host that cannot be had here: a local
// folder stands in for the user's cloud space.
using System.IO;

namespace Game.Platform
{
    public static class CloudSync
    {
        public static string Folder = Path.Combine(Path.GetTempPath(), "robotkit-cloud");

        /// <summary>Stores an added or changed file under its kind, or removes a deleted one.</summary>
        public static void Sync(string kind, string path, bool delete)
        {
            string target = Path.Combine(Folder, kind, Path.GetFileName(path));
            if (delete)
            {
                File.Delete(target);
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(path, target, true);
        }
    }
}

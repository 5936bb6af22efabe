// Replaces SimpleDiskUtils: free space, in MB, of the drive that holds Application.persistentDataPath.
using System.IO;
using UnityEngine;

namespace SimpleDiskUtils
{
    public static class DiskUtils
    {
        // Internal and external storage are the same drive here.
        public static int CheckAvailableSpace(bool isExternalStorage)
        {
            DriveInfo drive = new DriveInfo(Application.persistentDataPath);
            return (int)(drive.AvailableFreeSpace / (1024 * 1024));
        }
    }
}

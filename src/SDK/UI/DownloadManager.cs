/*
 * Startup download step and cleanup of old save folders. The download coroutine ends at once.
 * DeleteOldResource removes every folder under the archive path except the current download
 * archive.
 */
using System.Collections;
using System.IO;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 资源下载：资源都随包在Resources中，启动时没有要下载的；DeleteOldResource删掉旧版本的存档目录
    /// </summary>
    public class DownloadManager : UnitySingletonPersistent<DownloadManager>
    {
        public IEnumerator StartToDownloadAsync()
        {
            yield break;
        }

        public void DeleteOldResource()
        {
            if (!Directory.Exists(PathUtils.ArchivePath))
            {
                return;
            }

            foreach (string directory in Directory.GetDirectories(PathUtils.ArchivePath))
            {
                // Full paths are compared so the same folder written with different separators or
                // relative parts still counts as the one to keep.
                if (Path.GetFullPath(directory) != Path.GetFullPath(PathUtils.DownloadArchivePath))
                {
                    // Deletion is recursive: each other folder is removed with all its contents.
                    Directory.Delete(directory, true);
                }
            }
        }
    }
}

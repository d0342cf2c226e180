/*
 * Thin wrappers over System.IO. Writing and copying create the target's parent directory first.
 * Reading a missing file returns an empty array, and copying or deleting a missing file does
 * nothing.
 */
using System.IO;

namespace com.bribevex.Common
{
    /// <summary>
    /// 文件工具：写文件前自动创建目录
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// 按文本资源加载的文件扩展名
        /// </summary>
        public static readonly string[] TextFileExtensions = {"bytes", "json", "xml", "txt"};

        public static byte[] ReadAllBytes(string path)
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        public static void WriteAllText(string path, string contents)
        {
            CreateDirectory(path);
            File.WriteAllText(path, contents);
        }

        public static void WriteAllLines(string path, string[] contents)
        {
            CreateDirectory(path);
            File.WriteAllLines(path, contents);
        }

        public static void FileCopy(string sourcePath, string destinationPath)
        {
            if (!File.Exists(sourcePath))
            {
                return;
            }
            CreateDirectory(destinationPath);
            // Passing true replaces an existing destination file.
            File.Copy(sourcePath, destinationPath, true);
        }

        public static void FileDelete(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private static void CreateDirectory(string filePath)
        {
            // A bare file name has an empty directory part, so writing "a.txt" creates no
            // directory.
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
    }
}

/*
 * Loads the packaging build settings from a JSON file into an object of public fields.
 * GetBuildPackageData is the only code here that fills it: it checks that the file at
 * PathUtils.BuildPackageDataFilePath exists, parses the whole text, and logs an error and returns
 * null when the file is missing or parsing yields nothing.
 */
using System;
using System.IO;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 大厅过来的构建包数据
    /// </summary>
    public class BuildPackageData
    {
        /// <summary>
        /// 平台类型
        /// </summary>
        public int PlatformType;
        /// <summary>
        /// 渠道
        /// </summary>
        public int Channel;
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version;
        /// <summary>
        /// 1,是否重新生成基础包 。 否则复用之前的基础包 
        /// </summary>
        public bool IsRenewGenerateBasePackage;
        /// <summary>
        /// 包类型
        /// </summary>
        public int PackageType;
        /// <summary>
        /// 依赖SDK路径
        /// </summary>
        public string SdkPath;
        /// <summary>
        /// 游戏工程路径
        /// </summary>
        public string ProjectPath;
        // 构建补丁的类型
        public int PatchType;

        /// <summary>
        /// Callers must handle a null result. The file is read again on every call and nothing is
        /// cached.
        /// </summary>
        public static BuildPackageData GetBuildPackageData()
        {
            if (!File.Exists(PathUtils.BuildPackageDataFilePath))
            {
                LogManager.LogError("File not exist : ", PathUtils.BuildPackageDataFilePath);
                return null;
            }
            // JsonUtility matches public fields by name, so a key missing from the JSON leaves
            // that field at its default, such as 0 for Channel or false for
            // IsRenewGenerateBasePackage.
            BuildPackageData buildPackageData = JsonUtility.FromJson<BuildPackageData>(File.ReadAllText(PathUtils.BuildPackageDataFilePath));
            if (buildPackageData == null)
            {
                LogManager.LogError("无法加载", buildPackageData);
                return null;
            }
            return buildPackageData;
        }
    }
}

/*
 * Loads a ScriptableObject through Resources by a path relative to a Resources folder. Null paths
 * and any path containing "Assets", in any letter case, are rejected. Failures are logged and
 * return null instead of throwing.
 */
using UnityEngine;
using LogManager = com.bribevex.Common.LogManager;

namespace com.bribevex.SDK
{
	public static class AssetDatabaseUtils
	{
		public static T LoadAsset<T>(string assetFileResourcePath) where T : ScriptableObject
		{
			try
			{
				if (null == assetFileResourcePath)
				{
					LogManager.LogError("invalid resource name");
					return null;
				}
				if (-1 != assetFileResourcePath.IndexOf("Assets", System.StringComparison.OrdinalIgnoreCase))
				{
					LogManager.LogError("invalid resource name ", assetFileResourcePath);
					return null;
				}
				// If the loaded asset is of another type, the cast throws, and the catch turns
				// that into a logged null.
				return (T)Resources.Load(assetFileResourcePath);
			}
			catch (System.Exception exception)
			{
				LogManager.LogException(exception);
				return null;
			}
		}
	}
}

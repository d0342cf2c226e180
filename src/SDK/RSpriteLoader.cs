/*
 * Puts a sprite from the sprite table on an Image. The table row gives the sheet path and the
 * row's index within that sheet; RSpriteAssetFileLoader loads "sheet|index". One loader is kept
 * per Image and released when the Image gets another sprite or its UI is released.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    public static class RSpriteLoader
    {
        private static readonly Dictionary<Image, RSpriteAssetFileLoader> _loaded = new Dictionary<Image, RSpriteAssetFileLoader>();

        /// <summary>
        /// 设置图片；表中没有此图片时返回false
        /// </summary>
        public static bool SetSprite(this Image image, SpriteId spriteId, bool isSetNativeSize = false)
        {
            if (null == image)
            {
                LogManager.LogError("image == null ", spriteId);
                return false;
            }

            var template = ManagerMediator.DataManager.GetTableData<TableTemplateSprite>((int)spriteId);
            if (null == template)
            {
                LogManager.LogError("没有图片 ", spriteId);
                return false;
            }

            ReleaseSprite(image);
            _loaded[image] = RSpriteAssetFileLoader.Load(StringUtils.LinkText(template.AtlasResourcePath, '|', template.SpriteIndex),
                (isOk, obj) =>
                {
                    if (!isOk || null == image) return;

                    image.sprite = obj as Sprite;
                    if (isSetNativeSize) image.SetNativeSize();
                });
            return true;
        }

        /// <summary>
        /// 按图片名设置
        /// </summary>
        public static bool SetSprite(this Image image, string spriteName, bool isSetNativeSize = false)
        {
            int spriteId;
            if (string.IsNullOrEmpty(spriteName) || !TableTemplateSprite.SpriteNameIds.TryGetValue(spriteName, out spriteId))
            {
                LogManager.LogWarning("没有图片 ", spriteName);
                return false;
            }

            return SetSprite(image, (SpriteId)spriteId, isSetNativeSize);
        }

        /// <summary>
        /// 释放节点下所有图片的加载器
        /// </summary>
        public static void ReleaseAllSprites(Transform root)
        {
            if (null == root) return;

            foreach (var image in root.GetComponentsInChildren<Image>(true))
            {
                ReleaseSprite(image);
            }
        }

        private static void ReleaseSprite(Image image)
        {
            RSpriteAssetFileLoader loader;
            if (!_loaded.TryGetValue(image, out loader)) return;

            _loaded.Remove(image);
            loader.Release();
        }
    }
}

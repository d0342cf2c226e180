/*
 * Loads a flow-light mask texture named after a main texture and puts it into its Image's material
 * as _FlowlightMaskTex.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    public class UIFlowLightShaderHelper : MonoBehaviour
    {
        private Image _image;

        private const string TextureName = "_FlowlightMaskTex";
        private const string MaskEndStr = "_Mask";
        private const string ResourcePath = "EffectsUI/Textures/Other/UIFlowLightMask/";

        public void SetFlowlightMaskTex(string mainTexName)
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }

            if (_image == null)
            {
                LogManager.LogError("_image == null:");
                return;
            }

            // The path comes from StringUtils.LinkText over ResourcePath, mainTexName and the
            // _Mask suffix; a failed or null load is logged and the material is left as it was.
            string texPath = StringUtils.LinkText(ResourcePath, mainTexName, MaskEndStr);
            RSimpleResourceLoader<RTextureLoader, Texture>.Load(texPath, (isOK, texture) =>
            {
                if (!isOK || null == texture)
                {
                    LogManager.LogError("贴图加载失败:", texPath);
                    return;
                }
                _image.material.SetTexture(TextureName, texture);
                // Once the mask is set, the Image is resized to its native size.
                _image.SetNativeSize();
            }, false);
        }
    }
}

/*
 * Loads a RenderTexture by way of RSimpleResourceLoader, adding no behaviour of its own.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class RRenderTextureLoader : RSimpleResourceLoader<RRenderTextureLoader, RenderTexture>
    {

    }
}

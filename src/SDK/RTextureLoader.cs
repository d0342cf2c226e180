/*
 * Loads a Texture by way of RSimpleResourceLoader, adding no behaviour of its own.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class RTextureLoader : RSimpleResourceLoader<RTextureLoader, Texture>
    {

    }
}

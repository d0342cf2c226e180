/*
 * Loads a Shader by way of RSimpleResourceLoader, adding no behaviour of its own.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class RShaderLoader : RSimpleResourceLoader<RShaderLoader, Shader>
    {

    }
}

/*
 * Loads an asset of any UnityEngine.Object type T by way of RSimpleResourceLoader.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class RScriptObjectLoader<T> : RSimpleResourceLoader<RScriptObjectLoader<T>, T> where T : Object
    {

    }
}

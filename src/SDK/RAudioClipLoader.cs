/*
 * Loads an AudioClip by way of RSimpleResourceLoader, adding no behaviour of its own.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class RAudioClipLoader : RSimpleResourceLoader<RAudioClipLoader, AudioClip>
    {

    }
}

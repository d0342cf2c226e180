/*
 * Loads a VideoClip by way of RSimpleResourceLoader, adding no behaviour of its own.
 */
using UnityEngine.Video;

namespace com.bribevex.SDK
{
    public class RVideoClipLoader : RSimpleResourceLoader<RVideoClipLoader, VideoClip>
    {

    }
}

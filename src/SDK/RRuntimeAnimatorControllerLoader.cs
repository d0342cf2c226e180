/*
 * Loads a RuntimeAnimatorController by way of RSimpleResourceLoader, changing only the file
 * extension to controller.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class RRuntimeAnimatorControllerLoader : RSimpleResourceLoader<RRuntimeAnimatorControllerLoader, RuntimeAnimatorController>
    {
        protected override string Extension => "controller";
    }
}

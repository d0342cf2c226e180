/*
 * Loads a Material by way of RSimpleResourceLoader, adding no behaviour of its own.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
public class RMaterialLoader : RSimpleResourceLoader<RMaterialLoader, Material>
{

}
}

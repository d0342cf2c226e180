/*
 * Internal interface requiring a GameObject property named ContextView that can be read and
 * written.
 */
using UnityEngine; 
namespace com.bribevex.Context
{
    interface IContextInjectInterface
    {
        GameObject ContextView { get; set; }
    }
}

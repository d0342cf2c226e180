// Stand-in for Unity's UnityEngine.Rendering (imported by the game; nothing is drawn).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

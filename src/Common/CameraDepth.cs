/*
 * Camera depth values: UI3D is one above UI2D at 11, and the highlight depths are 20 to 22.
 */
namespace com.bribevex.Common
{
    public enum CameraDepth
    {
        Scene = -1,
        UI2D = 10,
        UI3D = UI2D + 1,
        SceneHighlight = 20,
        UI2DHighlight,
        UI3DHighlight,
    }
}
